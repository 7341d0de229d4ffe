/*
 * Checks enemy behaviours: the NavMesh chaser losing energy, the Monster with its line-of-sight
 * child alerting, following, attacking and dying, and the simpler Enemy and Nemico scripts. Mostro
 * and Bersaglio build the monster and a tall collider-only player, so sight tests vary only
 * position and facing. Damage is applied by direct call or by SendMessage. Results are read from
 * health fields, animator flags, the shared played-sound list and console output.
 */
using UnityEngine;
using Xunit;

public class NemiciTests : Scena
{
    /// <summary>
    /// A named clip used as the enemies' hurt sound, so played lists can be compared against it.
    /// </summary>
    readonly AudioClip urlo = new AudioClip { name = "urlo" };

    [Fact]
    public void IlNemicoInsegueIlGiocatoreEPerdeVitaFinoASparire()
    {
        MoveForward nemico = Nemico(Vector3.zero, 5, Vector3.one);
        nemico.player = Oggetto("Player", new Vector3(10, 0, 0)).transform;
        nemico.GetComponent<NavMeshAgent>().speed = 3.5f;
        nemico.whilm = urlo;
        Frames(10);
        // Speed 3.5 for 10 frames of 0.02 s gives 0.7, the upper end of the range.
        Assert.InRange(nemico.transform.position.x, 0.6, 0.7);

        nemico.RiduciVita(2);
        Assert.Equal(3, nemico.energia);
        Assert.Equal(new[] { urlo }, AudioSource.played);
        nemico.SuonaUrlo();
        Assert.Equal(2, AudioSource.played.Count);
        // A hit of 0, and with difesa 50 a hit of 1, each still take one point of energy.
        nemico.RiduciVita(0);
        Assert.Equal(2, nemico.energia);
        nemico.difesa = 50;
        nemico.RiduciVita(1);
        Assert.Equal(1, nemico.energia);
        Frames();
        // At 1 energy the enemy survives a frame; the hit to 0 removes it on the frame that
        // follows.
        Assert.True(nemico.gameObject);
        nemico.RiduciVita(1);
        Frames();
        Assert.False(nemico.gameObject);
    }

    Monster Mostro(Vector3 posizione, float giro)
    {
        GameObject mostro = Oggetto("Mostro", posizione, "Enemy");
        mostro.transform.rotation = Quaternion.Euler(0, giro, 0);
        mostro.AddComponent<Animator>();
        mostro.AddComponent<CharacterController>();
        mostro.AddComponent<AudioSource>();
        Monster m = Con<Monster>(mostro, "velocity", 5, "health", 10, "attacktimer", 1, "attackdelay", 0.5f, "hurt", urlo);
        // The eyes child carries the distance limits 2 and 15 that the sight checks below rely on.
        Con<LineOfSight>(Oggetto("Occhi", posizione, padre: mostro.transform), "mindistance", 2, "maxdistance", 15);
        return m;
    }

    GameObject Bersaglio(Vector3 posizione)
    {
        GameObject giocatore = GiocatoreSemplice(posizione);
        // A height of 4 gives the player a tall collider for the sight checks.
        giocatore.transform.localScale = new Vector3(1, 4, 1);
        return giocatore;
    }

    [Fact]
    public void IlMostroVedeIlGiocatoreDavantiAllertaGliAlleatiLoSegueAttaccaERinuncia()
    {
        GameObject giocatore = Bersaglio(new Vector3(0, 0, 10));
        Monster mostro = Mostro(Vector3.zero, 0);
        Monster alleato = Mostro(new Vector3(5, 0, 0), 180);
        Monster lontano = Mostro(new Vector3(30, 0, 0), 180);
        Frames();
        // The monster facing the player at 10 must alert, and so must the ally at x 5 facing away;
        // the one at x 30 must not.
        Assert.True(mostro.alert && alleato.alert);
        Assert.False(lontano.alert);

        Frames(10);
        Assert.True(mostro.follow);
        Assert.True(mostro.transform.position.z > 0.5f);

        giocatore.transform.position = mostro.transform.position + new Vector3(0, 0, 1.5f);
        Frames();
        // At 1.5 ahead, inside mindistance 2, the next frames must log the attack line.
        Assert.Contains("TI picchio!", Log(() => Frames(2)));

        giocatore.transform.position = new Vector3(0, 0, 45);
        // At z 45, far past maxdistance 15, two frames must clear both alert and follow.
        Frames(2);
        Assert.False(mostro.alert);
        Assert.False(mostro.follow);
    }

    [Fact]
    public void IlMostroFuoriDaCinquantaGradiOOltreMaxdistanceNonVede()
    {
        Bersaglio(new Vector3(0, 0, 10));
        Monster girato = Mostro(Vector3.zero, 120);
        Monster distante = Mostro(new Vector3(3, 0, -10), 0);
        // Yaw 120 puts the player 120 degrees off facing; the other monster looks straight at it,
        // but from about 20.2 away (square root of 9 + 400), past 15.
        Frames(3);
        Assert.False(girato.alert);
        Assert.False(distante.alert);
    }

    [Fact]
    public void IlColpoAllertaUnMostroIgnaroDopoOttoDecimiELUccideSottoUno()
    {
        Bersaglio(new Vector3(0, 0, 10));
        Monster mostro = Mostro(Vector3.zero, 180);
        Frames();
        mostro.SendMessage("ApplyDamage", 4);
        Assert.Equal(6, mostro.health);
        Assert.Contains(urlo, AudioSource.played);
        // 39 frames (0.78 s) after the hit it is still unaware; two more (0.82 s) and it is alert.
        Frames(39);
        Assert.False(mostro.alert);
        Frames(2);
        Assert.True(mostro.alert);

        mostro.defense = 5;
        // Defense 5 against 4 damage must leave health at 6 and log the message.
        Assert.Contains("Non riesci a far breccia", Log(() => mostro.SendMessage("ApplyDamage", 4)));
        Assert.Equal(6, mostro.health);
        mostro.defense = 0;
        // Damage 6 takes health from 6 to 0, which must set death and disable both the controller
        // and the script.
        mostro.SendMessage("ApplyDamage", 6);
        Assert.True(mostro.GetComponent<Animator>().GetBool("death"));
        Assert.False(mostro.GetComponent<CharacterController>().enabled);
        Assert.False(mostro.enabled);
    }

    [Fact]
    public void EnemyPerdeVitaOltreLaDifesaAltrimentiLoDice()
    {
        GameObject bersaglio = Oggetto("Bersaglio");
        Enemy nemico = Con<Enemy>(bersaglio, "health", 10, "defense", 0);
        bersaglio.SendMessage("ApplyDamage", 3);
        Assert.Equal(7, nemico.health);
        nemico.defense = 4;
        // Defense 4 against damage 3 must leave health unchanged and log the message.
        Assert.Contains("Non riesci a far breccia", Log(() => bersaglio.SendMessage("ApplyDamage", 3)));
        Assert.Equal(7, nemico.health);
    }

    [Fact]
    public void IlPedoneNemicoMuoreAlPassaggioDelGiocatoreECamminaAOgniIngresso()
    {
        GameObject pedestre = Oggetto("Pedestre");
        Con<BoxCollider>(pedestre, "isTrigger", true);
        Nemico nemico = pedestre.AddComponent<Nemico>();
        GameObject giocatore = GiocatoreSemplice(new Vector3(5, 0, 0));
        GameObject sasso = Oggetto("Sasso", new Vector3(-5, 0, 0));
        sasso.AddComponent<BoxCollider>();
        Frames();
        string log = Log(() =>
        {
            giocatore.transform.position = Vector3.zero;
            Frames();
        });
        Assert.Contains("Brutto bastardooo", log);
        Assert.Contains("Io cammino", log);
        log = Log(() =>
        {
            sasso.transform.position = Vector3.zero;
            Frames();
        });
        // A collider that is not the player still makes it walk but must not make it die.
        Assert.DoesNotContain("Brutto bastardooo", log);
        Assert.Contains("Io cammino", log);

        // Vita is never stored below 0.
        nemico.Vita = -5;
        Assert.Equal(0, nemico.Vita);
    }
}
