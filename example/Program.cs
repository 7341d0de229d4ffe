/*
 * The start: the host's part and no more. Builds one scene of the game in code, as a scene file
 * would hold it, stores the weapon prefabs under the Resources paths that EquipSystem loads, and
 * plays frames with scripted input while the game logs what it does.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float Passo = 0.05f;

    static GameObject Oggetto(string nome, Vector3 posizione, Vector3 scala, Transform padre = null)
    {
        GameObject g = new GameObject(nome);
        g.transform.position = posizione;
        g.transform.localScale = scala;
        g.transform.parent = padre;
        return g;
    }

    static void Gioca(float secondi)
    {
        for (float t = 0; t < secondi; t += Passo)
        {
            Host.Frame(Passo);
        }
    }

    static void ArmaMischia(string percorso, string nome)
    {
        GameObject arma = Oggetto(nome, Vector3.zero, Vector3.one);
        ArmiMischiaProp proprietà = arma.AddComponent<ArmiMischiaProp>();
        proprietà.nomeArma = nome;
        proprietà.dannoArma = 5;
        proprietà.delay = 0.3f;
        arma.AddComponent<DannoMelee>().dannoArma = 5;
        arma.AddComponent<BoxCollider>().isTrigger = true;
        Resources.Store(percorso, arma);
    }

    static void ArmaFuoco(string percorso, string nome, byte tipo, byte colpi, GameObject foro)
    {
        ArmiFuocoProprietà proprietà = Oggetto(nome, Vector3.zero, Vector3.one).AddComponent<ArmiFuocoProprietà>();
        proprietà.nomeArma = nome;
        proprietà.tipoArmaFuoco = tipo;
        proprietà.colpiSparatiAllaVolta = colpi;
        proprietà.offsetX = 0.1f;
        proprietà.dannoArma = 10;
        proprietà.rateoArma = 0.05f;
        proprietà.distanzaFuoco = 100;
        proprietà.bulletHole = foro;
        proprietà.suonoArma = new AudioClip { name = "sparo" };
        Resources.Store(percorso, proprietà.gameObject);
    }

    public static void Main()
    {
        // I prefab delle armi
        GameObject foro = new GameObject("BulletHole");
        Resources.Store("Weapons/BulletHole", foro);
        ArmaMischia("Weapons/BareHands/0", "ManiNude");
        ArmaMischia("Weapons/OneHandMelee/0", "Katana");
        ArmaMischia("Weapons/TwoHandsMelee/0", "SpadoneEnorme");
        ArmaMischia("Weapons/UltraHandMelee/0", "MegaSpadone");
        ArmaFuoco("Weapons/OneHandFire/0", "Pistola", 1, 1, foro);
        ArmaFuoco("Weapons/TwoHandFire/0", "Shotgun", 2, 3, foro);
        ArmaFuoco("Weapons/OneHandFire/1", "Oggetto", 1, 1, foro);

        // La camera
        GameObject camera = Oggetto("Main Camera", Vector3.zero, Vector3.one);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        OrbitingCamera orbita = camera.AddComponent<OrbitingCamera>();
        orbita.cameraDistanceInMira = 0.3f;
        camera.AddComponent<EffettiCamera>();

        // Il giocatore, la sua mano e la sua area di lock-on
        GameObject giocatore = Oggetto("Player", Vector3.zero, new Vector3(1, 2, 1));
        giocatore.tag = "Player";
        giocatore.AddComponent<Animator>();
        giocatore.AddComponent<CharacterController>();
        LogicControl2 controllo = giocatore.AddComponent<LogicControl2>();
        controllo.allowed = true;
        controllo.weight = 1;
        Host.SetField(controllo, "health", 100);
        Host.SetField(controllo, "speedminima", 4);
        Host.SetField(controllo, "speedmassima", 8);
        Host.SetField(controllo, "speedMira", 1);
        Host.SetField(controllo, "coeff", 20);
        Host.SetField(controllo, "jumpspeed", 6);
        giocatore.AddComponent<Inventario>();

        GameObject mano = Oggetto("ManoAdam", new Vector3(0.5f, 0, 0), Vector3.one, giocatore.transform);
        EquipSystem equip = mano.AddComponent<EquipSystem>();
        equip.munizioniInventario = new int[] { 12, 0 };
        Host.SetField(equip, "manoAdam", mano);
        WeaponMelee mischia = mano.AddComponent<WeaponMelee>();
        mischia.maxCombo = 3;
        Host.SetField(controllo, "scriptArmiMischia", mischia);
        WeaponGunFire fuoco = mano.AddComponent<WeaponGunFire>();
        Host.SetField(fuoco, "scriptCamera", orbita);
        Host.SetField(fuoco, "mirino", Oggetto("Mirino", Vector3.zero, Vector3.one).AddComponent<Canvas>());
        Host.SetField(fuoco, "suonoMunizioniFinite", new AudioClip { name = "vuoto" });
        fuoco.munizioni = Oggetto("Munizioni", Vector3.zero, Vector3.one).AddComponent<Text>();
        mano.AddComponent<TestArmaEquip>();
        mano.AddComponent<AudioSource>();

        GameObject areaLockOn = Oggetto("AreaLockOn", Vector3.zero, new Vector3(10, 4, 10), giocatore.transform);
        areaLockOn.AddComponent<BoxCollider>().isTrigger = true;
        LockOn lockOn = areaLockOn.AddComponent<LockOn>();
        lockOn.tempoLerping = 0.3f;
        lockOn.graphicTarget = Oggetto("Mirino LockOn", Vector3.zero, Vector3.one).transform;
        lockOn.graphicTarget.gameObject.SetActive(false);
        lockOn.cameraPoint = Oggetto("CameraPoint", new Vector3(0, 1, -3), Vector3.one, giocatore.transform).transform;
        Host.SetField(lockOn, "giocatore", giocatore.transform);

        // Le quest: una destinazione da raggiungere, data da un pedone
        GameObject gestore = Oggetto("QuestManager", Vector3.zero, Vector3.one);
        QuestManager quest = gestore.AddComponent<QuestManager>();
        QuestInCorso inCorso = gestore.AddComponent<QuestInCorso>();
        GameObject dettagli = Oggetto("Quest Piazza", Vector3.zero, Vector3.one, gestore.transform);
        QuestArrivoDestinazione arrivo = dettagli.AddComponent<QuestArrivoDestinazione>();
        arrivo.Descrizione = "Raggiungi la piazza";
        arrivo.RicompensaSoldi = 50;
        arrivo.AreadiArrivo = Oggetto("Piazza", new Vector3(0, 0, 20), Vector3.one).transform;
        quest.listaQuest = new bool[] { false };
        quest.dettagliQuest = new GameObject[] { dettagli };
        quest.nomeQuest = new string[] { "Raggiungi la piazza" };
        inCorso.areaDestinazione = Oggetto("AreaDestinazione", Vector3.zero, new Vector3(3, 3, 3), gestore.transform);
        inCorso.areaDestinazione.AddComponent<BoxCollider>().isTrigger = true;
        inCorso.areaDestinazione.AddComponent<TriggerFineQuest>();
        inCorso.areaDestinazione.SetActive(false);

        GameObject pedone = Oggetto("Pedone", new Vector3(0, 0, 5), new Vector3(1, 2, 1));
        pedone.AddComponent<BoxCollider>().isTrigger = true;
        pedone.AddComponent<Pedone>().listaQuestpersonali = new short[] { 0 };

        // Il nemico
        GameObject nemico = Oggetto("Nemico", new Vector3(0, 0, 60), new Vector3(1, 2, 1));
        nemico.tag = "Nemico";
        nemico.AddComponent<BoxCollider>();
        nemico.AddComponent<NavMeshAgent>().speed = 1;
        MoveForward insegue = nemico.AddComponent<MoveForward>();
        insegue.player = giocatore.transform;
        insegue.miao = nemico.AddComponent<AudioSource>();
        insegue.whilm = new AudioClip { name = "urlo" };
        insegue.energia = 30;

        Debug.Log("--- Il giocatore va dal pedone e poi alla destinazione");
        Input.SetAxis("Vertical", 1);
        Gioca(5.5f);
        Input.SetAxis("Vertical", 0);
        Gioca(0.2f);

        Debug.Log("--- Il giocatore sceglie la pistola");
        Input.SetMouse(true, new Vector3(25, Screen.height - 125, 0));
        Host.Frame(Passo);
        Input.SetMouse(false, new Vector3(25, Screen.height - 125, 0));
        Host.Frame(Passo);

        Debug.Log("--- Il giocatore mira e spara al nemico");
        Input.SetButton("fire2", true);
        Host.Frame(Passo);
        Input.SetButton("fire", true);
        for (int i = 0; i < 100 && GameObject.Find("Nemico"); i++)
        {
            Host.Frame(Passo);
        }
        Input.SetButton("fire", false);
        Input.SetButton("fire2", false);
        Host.Frame(Passo);

        Debug.Log("--- Stato finale");
        Debug.Log("Quest 0 terminata: " + quest.listaQuest[0] + ", quest in corso: " + quest.inQuest);
        Debug.Log("Arma in mano: " + equip.ArmaOggettoEquipaggiata.name + ", WeaponGunFire attivo: " + fuoco.enabled + ", munizioni: " + equip.munizioniInventario[0]);
        Debug.Log("Nemico presente: " + (GameObject.Find("Nemico") != null));
    }
}
