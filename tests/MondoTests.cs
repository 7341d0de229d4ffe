/*
 * Checks world scripts one at a time: inventory pickup, parenting, random and event sounds,
 * quests, the day-night cycle and night lights, a lap timer, background scrolling, rotation,
 * self-destruction and a clickable button. Trigger tests place a collider-only player away from
 * the trigger, play a frame, then move it inside and play another, so each entry is a fresh
 * contact. Expectations are values reached after a known number of frames of a known step. Sounds
 * are checked through the shared AudioSource.played list.
 */
using UnityEngine;
using Xunit;

public class MondoTests : Scena
{
    [Fact]
    public void LInventarioRaccoglieFinoAVentiOggettiEFMostraIlPrimo()
    {
        GameObject giocatore = GiocatoreSemplice(new Vector3(5, 0, 0));
        giocatore.AddComponent<Inventario>();
        // Twenty-one items all sit at the origin, one more than the twenty the inventory accepts.
        GameObject[] birre = new GameObject[21];
        for (int i = 0; i < birre.Length; i++)
        {
            birre[i] = Oggetto("Birra", Vector3.zero, "oggetto");
            Con<BoxCollider>(birre[i], "isTrigger", true);
            Con<InfoOggetto>(birre[i], "nome", "Birra " + i);
        }
        // A frame with the player at x 5 makes the later move to the origin an entry into every
        // item's trigger.
        Frames();
        string log = Log(() =>
        {
            giocatore.transform.position = Vector3.zero;
            Frames();
        });
        Assert.Contains("Inventario pieno!", log);
        // A destroyed object converts to false: item 19 was taken, while item 20, the
        // twenty-first, stayed in the world.
        Assert.False(birre[19]);
        Assert.True(birre[20]);
        Input.SetKey(KeyCode.F, true);
        // F prints the first item picked up.
        Assert.Contains("Birra 0", Log(() => Frames()));
    }

    [Fact]
    public void TestParentMetteLOggettoNellaMano()
    {
        Transform mano = Oggetto("Mano", new Vector3(1, 0, 0)).transform;
        Transform spada = Oggetto("Spada", new Vector3(3, 0, 0)).transform;
        Con<TestParent>(Oggetto("Test"), "mano", mano, "oggetto", spada);
        Frames();
        Assert.Same(mano, spada.parent);
        // The sword must take the hand as parent while its world x stays at 3.
        Assert.Equal(3, spada.position.x, 3);
    }

    [Fact]
    public void RandomSoundSuonaDopoOgniAttesaEHSuonaLIncontro()
    {
        AudioClip passo = new AudioClip(), incontro = new AudioClip();
        GameObject fonte = Oggetto("Suoni");
        fonte.AddComponent<AudioSource>();
        RandomSound suoni = Con<RandomSound>(fonte, "suoni", new[] { passo }, "min", 0.5f, "max", 0.5f, "encounter", incontro);
        // Nine frames of 0.1 s must fit exactly two plays when min and max both fix the wait at
        // 0.5.
        Frames(9, 0.1f);
        Assert.Equal(new[] { passo, passo }, AudioSource.played);
        // The volume is only checked to lie between 0.1 and 0.4.
        Assert.InRange(suoni.vol, 0.1f, 0.4f);
        Premi(KeyCode.H);
        Assert.Contains(incontro, AudioSource.played);
    }

    [Fact]
    public void IlPedoneDàLaPrimaQuestNonFattaELaDestinazioneLaTermina()
    {
        GameObject gestore = Oggetto("QuestManager");
        // Quest 0 is already done and quest 1 is not, so the pedestrian, which lists both, must
        // hand out quest 1.
        QuestManager quest = Con<QuestManager>(gestore, "listaQuest", new[] { true, false }, "nomeQuest", new[] { "Parla", "Vai" });
        QuestInCorso inCorso = gestore.AddComponent<QuestInCorso>();
        GameObject parla = Oggetto("Parla", padre: gestore.transform), vai = Oggetto("Vai", padre: gestore.transform);
        parla.AddComponent<QuestParlaATizio>();
        Con<QuestArrivoDestinazione>(vai, "descrizione", "Vai in piazza", "ricompensaSoldi", 50, "areadiArrivo", Oggetto("Piazza", new Vector3(0, 0, 20)).transform);
        quest.dettagliQuest = new[] { parla, vai };
        // The destination area starts inactive under the manager; starting quest 1 must activate
        // it and move it to the Piazza transform at z 20.
        inCorso.areaDestinazione = Oggetto("Area", padre: gestore.transform);
        Con<BoxCollider>(inCorso.areaDestinazione, "isTrigger", true);
        inCorso.areaDestinazione.AddComponent<TriggerFineQuest>();
        inCorso.areaDestinazione.SetActive(false);
        GameObject pedone = Oggetto("Pedone");
        Con<BoxCollider>(pedone, "isTrigger", true);
        Con<Pedone>(pedone, "listaQuestpersonali", new short[] { 0, 1 });
        GameObject giocatore = GiocatoreSemplice(new Vector3(0, 0, -5));
        // First frame with the player at z -5, outside the pedestrian trigger.
        Frames();

        giocatore.transform.position = Vector3.zero;
        Frames();
        Assert.True(quest.inQuest);
        Assert.Equal(1, inCorso.QuestInProgress);
        Assert.Equal("Vai in piazza", inCorso.DescrizioneQuest);
        Assert.Equal(50, inCorso.RicompensaSoldi);
        Assert.True(inCorso.areaDestinazione.activeSelf);
        Assert.Equal(20, inCorso.areaDestinazione.transform.position.z);

        // Entering the moved area at z 20 must mark quest 1 done, end the quest and hide the area
        // again.
        giocatore.transform.position = new Vector3(0, 0, 20);
        Frames();
        Assert.True(quest.listaQuest[1]);
        Assert.False(quest.inQuest);
        Assert.False(inCorso.areaDestinazione.activeSelf);

        giocatore.transform.position = Vector3.zero;
        // Back at the pedestrian with both quests done, the line for having no more quests must be
        // logged.
        Assert.Contains("Non ho altre quest", Log(() => Frames()));
    }

    [Fact]
    public void UnaQuestUccidiNPassaBersagliEQuantità()
    {
        GameObject gestore = Oggetto("QuestManager");
        QuestInCorso inCorso = gestore.AddComponent<QuestInCorso>();
        QuestUccidiN uccidi = Oggetto("Uccidi").AddComponent<QuestUccidiN>();
        uccidi.IdBersagli = 7;
        uccidi.QuantitàDaUccidere = 3;
        uccidi.RicompensaExp = 10;
        // ImpostaQuestInCorso must copy the kill target, count and experience reward from the
        // given object into the current-quest fields.
        inCorso.ImpostaQuestInCorso(2, uccidi.gameObject);
        Assert.Equal(7, inCorso.IdUccidere);
        Assert.Equal(3, inCorso.Quantità);
        Assert.Equal(10, inCorso.RicompensaExp);
    }

    /// <summary>
    /// Builds a cycle with one sun and flare, dawn at 0.25 and sunset at 0.75 of the day, and every
    /// colour white, on a fresh skybox material the test reads back.
    /// </summary>
    CicloDayNight Ciclo(Light luce, LensFlare flare)
    {
        RenderSettings.skybox = new Material();
        return Con<CicloDayNight>(Oggetto("CicloGiornoNotte"), "Suns", new[] { luce.transform }, "FlareSuns", new[] { flare },
                                  "Alba", 0.25f, "Tramonto", 0.75f, "SkyBoxModifier", 1, "Bright", new Color(1, 1, 1), "AmbientBright", new Color(1, 1, 1),
                                  "FogBright", new Color(1, 1, 1), "SkyNormal", new Color(1, 1, 1), "SunWhite", new Color(1, 1, 1));
    }

    [Fact]
    public void IlGiornoSchiarisceLaScenaIlTramontoLaScurisceEISoliGirano()
    {
        Light sole = Oggetto("Sole").AddComponent<Light>();
        LensFlare flare = Oggetto("Flare").AddComponent<LensFlare>();
        CicloDayNight ciclo = Ciclo(sole, flare);
        // 250 frames of 0.1 s are 25 s; with a 60 s day, 25/60 of a turn is 150 degrees, and
        // _Blend 10/60 is the 10 s past the 15 s dawn.
        Frames(250, 0.1f);
        Assert.Equal(25, ciclo._TempoGiornaliero, 1);
        Assert.Equal(150, Vector3.Angle(Vector3.forward, sole.transform.forward), 0);
        Assert.Equal(CicloDayNight.TimeOfDay.Alba, ciclo._tod);
        Assert.True(sole.intensity > 0.1f && flare.brightness > 0.5f);
        Assert.True(RenderSettings.ambientLight.r > 0.5f && RenderSettings.fogColor.r > 0.5f);
        Assert.True(RenderSettings.skybox.GetColor("_Tint").r > 0.5f);
        Assert.Equal(10f / 60, RenderSettings.skybox.GetFloat("_Blend"), 2);
        Assert.NotNull(sole.GetComponent<Sun>());

        float luceDiGiorno = sole.intensity;
        // 220 more frames bring the time to 47 s, past the 45 s sunset, where light must drop
        // below half and the flare settle at 0.75.
        Frames(220, 0.1f);
        Assert.Equal(CicloDayNight.TimeOfDay.Tramonto, ciclo._tod);
        Assert.True(sole.intensity < luceDiGiorno / 2);
        Assert.True(RenderSettings.ambientLight.r < 0.1f);
        Assert.Equal(0.75, flare.brightness, 2);

        // 330 more frames make 80 s, 20 s into the next day, where ambient light must be back
        // between 0.2 and 0.5.
        Frames(330, 0.1f);
        Assert.InRange(RenderSettings.ambientLight.r, 0.2f, 0.5f);
    }

    [Fact]
    public void AllaFineDelGiornoIlTempoRicominciaEUnInizioDiGiornoPartedallAlba()
    {
        CicloDayNight ciclo = Ciclo(Oggetto("Sole").AddComponent<Light>(), Oggetto("Flare").AddComponent<LensFlare>());
        ciclo.TimeBegin = CicloDayNight.TimeStart.Day;
        Frames();
        // A Day start sets the time to 15, the dawn point; after 47 one-second frames, 15.02 + 47
        // = 62.02 wraps past 60 to 2.02.
        Assert.Equal(15, ciclo._TempoGiornaliero, 1);
        Frames(47, 1);
        Assert.Equal(2.02, ciclo._TempoGiornaliero, 3);
    }

    [Fact]
    public void LeLuciSiAccendonoDiNotteESiSpengonoDiGiorno()
    {
        // Disabled, the cycle keeps whatever time the test writes: 50 is past sunset 45, and 20
        // lies between dawn 15 and sunset 45.
        CicloDayNight ciclo = Con<CicloDayNight>(Oggetto("CicloGiornoNotte"), "Alba", 15, "Tramonto", 45, "_TempoGiornaliero", 50, "enabled", false);
        Light lampione = Oggetto("Lampione").AddComponent<Light>();
        lampione.intensity = 0;
        Con<LuciNight>(lampione.gameObject, "maxintensity", 2, "speed", 1);
        // Half a simulated second at speed 1 must raise the lamp above 1, out of its maximum 2.
        Frames(10, 0.1f);
        float diNotte = lampione.intensity;
        Assert.True(diNotte > 1);
        ciclo._TempoGiornaliero = 20;
        Frames(10, 0.1f);
        Assert.True(lampione.intensity < diNotte / 2);
    }

    [Fact]
    public void IlTimerParteAlPrimoIngressoESiFermaAlSecondo()
    {
        GameObject traguardo = Oggetto("Traguardo");
        Con<BoxCollider>(traguardo, "isTrigger", true);
        GUIText testo = traguardo.AddComponent<GUIText>();
        AudioClip musica = new AudioClip();
        traguardo.AddComponent<AudioSource>().clip = musica;
        GameObject area = Oggetto("Area"), area2 = Oggetto("Area2");
        Timer timer = Con<Timer>(traguardo, "area", area.transform, "area2", area2.transform);
        GameObject giocatore = GiocatoreSemplice(new Vector3(5, 0, 0));
        Frames();

        giocatore.transform.position = Vector3.zero;
        // Entry, exit, then ten frames: the timer counts eleven 0.02 s frames, 0.22, and shows
        // that same value as text.
        Frames();
        giocatore.transform.position = new Vector3(5, 0, 0);
        Frames(10);
        Assert.True(timer.avvio);
        Assert.False(area.activeSelf);
        Assert.Equal(0.22, timer.tempo, 3);
        Assert.Equal(timer.tempo + "", testo.text);

        giocatore.transform.position = Vector3.zero;
        // The second entry stops it: five more frames leave 0.22, area2 is hidden, and the music
        // has played once at start and once at stop.
        Frames(5);
        Assert.False(timer.avvio);
        Assert.False(area2.activeSelf);
        Assert.Equal(0.22, timer.tempo, 3);
        Assert.Equal(new[] { musica, musica }, AudioSource.played);
    }

    [Fact]
    public void LoSfondoScorreConIlGiocatoreAvvolgendosiOgniTrentadue()
    {
        GameObject giocatore = Oggetto("Player", new Vector3(5, 0, 0));
        giocatore.AddComponent<Player>();
        Transform sfondo = Oggetto("Sfondo", new Vector3(0, 3, 0)).transform;
        Con<Scroll>(sfondo.gameObject, "speed", 2);
        Frames();
        // The background x is minus speed times the player x, wrapped by 32: 5 gives -10, 20 gives
        // -40 + 32 = -8, and -3 gives 6 - 32 = -26, while y stays 3.
        Assert.Equal(new Vector3(-10, 3, 0).ToString(), sfondo.position.ToString());
        giocatore.transform.position = new Vector3(20, 0, 0);
        Frames();
        Assert.Equal(-8, sfondo.position.x, 3);
        giocatore.transform.position = new Vector3(-3, 0, 0);
        Frames();
        Assert.Equal(-26, sfondo.position.x, 3);
    }

    [Fact]
    public void RotateGiraAttornoAllAsseY()
    {
        Transform ventola = Oggetto("Ventola").transform;
        ventola.gameObject.AddComponent<Rotate>();
        // Ten frames of 0.02 s turn it 8 degrees about y, 40 degrees per second, with no tilt on
        // x.
        Frames(10);
        Assert.Equal(8, ventola.eulerAngles.y, 1);
        Assert.Equal(0, ventola.eulerAngles.x, 3);
    }

    [Fact]
    public void AutodistruzioneDistruggeLOggettoAFineTempo()
    {
        GameObject proiettile = Oggetto("Proiettile");
        Con<Autodistruzione>(proiettile, "tempo", 0.05f, "decremento", 0.02f);
        // 0.05 less 0.02 per frame is still 0.01 after two frames and goes below zero on the
        // third, when the object is gone.
        Frames(2);
        Assert.True(proiettile);
        Frames();
        Assert.False(proiettile);
    }

    [Fact]
    public void IlPulsanteMandaIMessaggiAlBersaglioAlClic()
    {
        GameObject telecamera = Oggetto("Main Camera", new Vector3(0, 0, -10), "MainCamera");
        telecamera.AddComponent<Camera>();
        MoveForward bersaglio = Nemico(new Vector3(20, 0, 0), 1, Vector3.one);
        GameObject pulsante = Oggetto("Pulsante");
        pulsante.AddComponent<BoxCollider>();
        Con<Button>(pulsante, "target", bersaglio.gameObject, "downMessage", "SuonaUrlo", "upMessage", "SuonaUrlo");
        // Pressing must make the target play one sound through downMessage, and the release a
        // second through upMessage.
        Input.SetMouse(true, new Vector3(400, 300, 0));
        Frames();
        Assert.Single(AudioSource.played);
        Input.SetMouse(false, new Vector3(0, 0, 0));
        Frames();
        Assert.Equal(2, AudioSource.played.Count);
    }

    [Fact]
    public void GliEventiSonoriSuonanoUnPassoOIlFendente()
    {
        AudioClip passo = new AudioClip(), fendente = new AudioClip();
        GameObject adam = Oggetto("Adam");
        adam.AddComponent<AudioSource>();
        Con<SoundEvent>(adam, "soundWalk", new[] { passo }, "slash", fendente);
        // Play must play the only clip in soundWalk and PlaySlash the slash clip, in that order.
        adam.SendMessage("Play");
        adam.SendMessage("PlaySlash");
        Assert.Equal(new[] { passo, fendente }, AudioSource.played);
    }
}
