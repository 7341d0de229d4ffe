/*
 * What the tests share: each starts on an empty scene, builds what a scene file would hold and
 * plays frames as the engine does. Giocatore builds the player as LogicControl2 and the weapon
 * scripts expect to find it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The base for every test class; xUnit builds a new instance for each test, so the constructor's
/// clear runs before each one. Tests run one at a time because the host, Input, the played-sound
/// list and Console.Out are static.
/// </summary>
public abstract class Scena
{
    /// <summary>
    /// Set only by Giocatore; tests that build their own objects leave these null.
    /// </summary>
    protected GameObject giocatore, mano, camera;
    protected Animator animator;
    protected LogicControl2 controllo;
    protected EquipSystem equip;
    protected WeaponMelee mischia;
    protected WeaponGunFire fuoco;
    protected OrbitingCamera orbita;
    /// <summary>
    /// Clip for the empty-ammo sound, named so it can be told apart in played lists.
    /// </summary>
    protected readonly AudioClip vuoto = new AudioClip { name = "vuoto" };

    protected Scena()
    {
        // Removes whatever the previous test left in the shared host.
        Host.Clear();
    }

    /// <summary>
    /// Tag defaults to Untagged and position to the origin; a null padre leaves the object at the
    /// root.
    /// </summary>
    protected static GameObject Oggetto(string nome, Vector3 posizione = default, string tag = "Untagged", Transform padre = null)
    {
        GameObject g = new GameObject(nome) { tag = tag };
        g.transform.position = posizione;
        g.transform.parent = padre;
        return g;
    }

    // Aggiunge il componente e gli dà i valori della scena: nome del campo, valore, ...
    protected static T Con<T>(GameObject g, params object[] campi) where T : Component, new()
    {
        // Fields are written only after the component is attached; campi must alternate names and
        // values, and an odd count throws when the last name has no value after it.
        T c = g.AddComponent<T>();
        for (int i = 0; i < campi.Length; i += 2)
        {
            Host.SetField(c, (string)campi[i], campi[i + 1]);
        }
        return c;
    }

    /// <summary>
    /// The default step is 0.02 s, so 50 frames make one simulated second; every frame gets the
    /// same step.
    /// </summary>
    protected static void Frames(int quanti = 1, float passo = 0.02f)
    {
        for (int i = 0; i < quanti; i++)
        {
            Host.Frame(passo);
        }
    }

    protected static void Premi(KeyCode tasto)
    {
        // The key is held for exactly one frame and then released, so code looking for a press
        // sees one edge, and later frames see it up.
        Input.SetKey(tasto, true);
        Frames();
        Input.SetKey(tasto, false);
    }

    protected static void Premi(string pulsante)
    {
        Input.SetButton(pulsante, true);
        Frames();
        Input.SetButton(pulsante, false);
    }

    /// <summary>
    /// Captures only what is written to Console while azione runs; the previous writer is restored
    /// even if azione throws.
    /// </summary>
    protected static string Log(Action azione)
    {
        TextWriter prima = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            azione();
        }
        finally
        {
            Console.SetOut(prima);
        }
        return log.ToString();
    }

    /// <summary>
    /// Builds the objects in the order the player scripts look them up: the tagged main camera with
    /// its orbit and effects first, then the player with Animator, CharacterController and
    /// LogicControl2, then the hand holding EquipSystem and both weapon scripts.
    /// </summary>
    protected void Giocatore()
    {
        camera = Oggetto("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        orbita = Con<OrbitingCamera>(camera, "cameraDistanceInMira", 0.3f);
        camera.AddComponent<EffettiCamera>();
        giocatore = Oggetto("Player", tag: "Player");
        giocatore.transform.localScale = new Vector3(1, 2, 1);
        animator = giocatore.AddComponent<Animator>();
        giocatore.AddComponent<CharacterController>();
        controllo = Con<LogicControl2>(giocatore, "allowed", true, "weight", 1, "health", 100, "speedminima", 4, "speedmassima", 8,
                                       "speedMira", 1, "speedSneaking", 2, "coeff", 20, "jumpspeed", 6);
        mano = Oggetto("Mano", padre: giocatore.transform);
        // The hand is its own manoAdam; munizioniInventario holds 2 and 0.
        equip = Con<EquipSystem>(mano, "manoAdam", mano, "munizioniInventario", new[] { 2, 0 });
        mischia = Con<WeaponMelee>(mano, "maxCombo", 2, "delayMelee", 0.05f);
        fuoco = Con<WeaponGunFire>(mano, "scriptCamera", orbita, "mirino", Oggetto("Mirino").AddComponent<Canvas>(),
                                   "munizioni", Oggetto("Munizioni").AddComponent<Text>(), "suonoMunizioniFinite", vuoto);
        mano.AddComponent<TestArmaEquip>();
        mano.AddComponent<AudioSource>();
        // The melee reference is written last because mischia exists only once the hand is built.
        Host.SetField(controllo, "scriptArmiMischia", mischia);
    }

    // Un giocatore che è solo un collider, per i trigger.
    protected static GameObject GiocatoreSemplice(Vector3 posizione)
    {
        GameObject giocatore = Oggetto("Player", posizione, "Player");
        giocatore.AddComponent<BoxCollider>();
        return giocatore;
    }

    // Un prefab d'arma in Resources, come quelli che EquipSystem carica.
    protected static GameObject Arma(string percorso, byte tipoFuoco = 0, byte colpi = 1)
    {
        GameObject arma = Oggetto(percorso);
        if (tipoFuoco == 0)
        {
            Con<ArmiMischiaProp>(arma, "nomeArma", percorso, "dannoArma", 5, "delay", 0.05f);
            Con<DannoMelee>(arma, "dannoArma", 5);
            // The blade trigger starts disabled; the AttivaTriggerArma event turns it on.
            Con<BoxCollider>(arma, "isTrigger", true, "enabled", false);
        }
        else
        {
            Con<ArmiFuocoProprietà>(arma, "nomeArma", percorso, "tipoArmaFuoco", tipoFuoco, "colpiSparatiAllaVolta", colpi, "offsetX", 0.1f,
                                     "dannoArma", 4, "rateoArma", 0.03f, "distanzaFuoco", 100, "bulletHole", new GameObject("Foro"));
        }
        // Stored under percorso so that a later load by that path finds this object, which also
        // stays in the scene under that name.
        Resources.Store(percorso, arma);
        return arma;
    }

    // Un nemico che insegue il giocatore, col collider grande come la sua scala.
    protected static MoveForward Nemico(Vector3 posizione, int energia, Vector3 scala)
    {
        GameObject nemico = Oggetto("Nemico", posizione, "Nemico");
        nemico.transform.localScale = scala;
        nemico.AddComponent<BoxCollider>();
        // Speed 0 keeps it still until a test sets a speed, and player points at its own transform
        // until a test replaces it.
        Con<NavMeshAgent>(nemico, "speed", 0);
        return Con<MoveForward>(nemico, "player", nemico.transform, "miao", nemico.AddComponent<AudioSource>(), "energia", energia);
    }
}
