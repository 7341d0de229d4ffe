/*
 * Handles aiming and firing for the equipped firearm, whose stats EquipSystem copies in through
 * the properties. While grounded and not in a combo, holding fire2 enters aim mode: it swaps the
 * animator controller, blocks jumping and sneaking, and shows the crosshair and ammo count.
 * Holding fire while aiming shoots. A shot needs rateoAttuale to equal rateoArma, and FixedUpdate
 * refills it afterwards; each shot casts one ray or a horizontal spread of rays from the main
 * camera, leaving bullet holes and damaging enemies. B toggles a bullet time that slows
 * Time.timeScale and drains a meter, which refills when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponGunFire : MonoBehaviour
{
    [SerializeField] private Transform spinaDorsale;
    //PlayerControl
    private Animator animator;
    private LogicControl2 controlloGioc;
    //se togli l'arma devi rimuovere questo componente per non permettere di sparare
    [SerializeField] private EquipSystem inventProvv;
    [SerializeField] private OrbitingCamera scriptCamera;

    //MIRINO
    [SerializeField] private Canvas mirino;

    //PROPRIETA'DELLAPISTOLA
    //
    //Tipo di sparo
    private byte tipoFuoco;
    /// <summary>
    /// Index into EquipSystem.munizioniInventario for the rounds this weapon uses.
    /// </summary>
    private byte tipoMunizioniUsate;
    private byte munizioniAllaVolta;
    private float offsetX;
    private float offsetY;
    //danno
    private int dannoArma;
    //RATEO
    public float rateoArma;
    public float rateoAttuale;
    /// <summary>
    /// Added to rateoAttuale on each fixed step while the weapon cools down.
    /// </summary>
    private float rateoIncremento = 0.01f;
    //
    private float distanzaArmaFuoco;
    private string nomeArma;
    private float forzaRinculo;

    private bool ricaricaRateo;
    private bool inMira;

    private Ray ray;
    private RaycastHit hit;

    public Text munizioni;

    private GameObject bulletHolePrefab;
    private AudioClip suonoSparo;
    [SerializeField]private AudioClip suonoMunizioniFinite;
    //
    private RuntimeAnimatorController animatoreDaUsare;
    public RuntimeAnimatorController originalMecanim;
    
        /// <summary>
        /// 0 cannot fire, 1 casts a single centre ray, and 2 casts a spread of munizioniAllaVolta
        /// rays.
        /// </summary>
        public byte TipoFuoco
        {
            get
            {
                return tipoFuoco;
            }
            set
            {
                tipoFuoco = value;
            }
        }

        public byte TipoMunizioniUsate 
        {
            get
            {
                return tipoMunizioniUsate;
            }
            set
            {
                tipoMunizioniUsate = value;
            }
        }
        public byte MunizioniAllaVolta 
        {

            get
            {
                return munizioniAllaVolta;
            }
            set
            {
                munizioniAllaVolta = value;
            }
        }

        public float OffsetX
        {

            get
            {
                return offsetX;
            }
            set
            {
                offsetX = value;
            }
        }

        public int DannoArma
        {
            get
            {
                return dannoArma;
            }
            set
            {
                dannoArma = value;
            }
        }

        public float RateoIncremento 
        {
            get
            {
                return rateoIncremento;
            }
            set
            {
                rateoIncremento = value;
            }
        }

        public float RateoAttuale 
        {
            get
            {
                return rateoAttuale;
            }
            set
            {
                rateoAttuale = value;
            }
        }
        
        public float RateoArma 
        {

            get
            {
                return rateoArma;
            }
            set
            {
                rateoArma = value;
            }
        }

        public float DistanzaArmaFuoco 
        {
            get
            {
                return distanzaArmaFuoco;
            }

            set
            {
                distanzaArmaFuoco = value;
            }
        }

        public string NomeArma 
        {
            get
            {
                return nomeArma;
            }
            set
            {
                nomeArma = value;
            }
        }

        public float ForzaRinculo 
        {
            get 
            {
                return forzaRinculo;
            }
            set
            {
                forzaRinculo = value;
            }
        }

        public GameObject BulletHolePrefab
        {
            get 
            {
                return bulletHolePrefab;
            }

            set 
            {
                bulletHolePrefab = value;
            }
        }

        public AudioClip SuonoMunizioniFinite
        {
            get
            {
                return suonoMunizioniFinite;
            }

            set
            {
                suonoMunizioniFinite = value;
            }
        }

        public AudioClip SuonoSparo 
        {
            get 
            {
                return suonoSparo;
            }
            set
            {
                suonoSparo = value;
            }
        }

        public RuntimeAnimatorController AnimatoreDaUsare
        {
            get
            {
                return animatoreDaUsare;
            }

            set
            {
                animatoreDaUsare = value;
            }
        }
    //tempo
    public float backupRateo;
    public float durataBullet;
    public float bulletAttuale;
    public float decrementoBullet;
    public bool bulletTimeAttivo;
    
   /// <summary>
   /// EquipSystem is taken from the same GameObject in Awake, before Start or Update read the ammo
   /// inventory.
   /// </summary>
   void Awake()
    {
        //inizializzazioni
        this.inventProvv = GetComponent<EquipSystem>();
    }
    void Start()
    {
        mirino.gameObject.SetActive(false);
        animator = GetComponentInParent<Animator>();
        controlloGioc = GetComponentInParent<LogicControl2>();
        // The cooldown starts full, so the first shot is allowed at once.
        rateoAttuale = rateoArma;
        ricaricaRateo = false;
        //tempo
        bulletAttuale = durataBullet;


        
    }

    void Update()
    {
        if(!animator.GetBool("comboIniziata") && controlloGioc.GetComponent<CharacterController>().isGrounded)
        {
            if (Input.GetButton("fire2"))
            {
                Mira();
            }
        }
        
        // Aim is dropped when fire2 is released or the character leaves the ground; TogliMira runs
        // on every airborne frame.
        if (!controlloGioc.GetComponent<CharacterController>().isGrounded || Input.GetButtonUp("fire2"))
        {
            TogliMira();
        }
    
        if (inMira && Input.GetButton("fire"))
        {
            Spara();
        }

        // While not aiming, the camera's current distance is copied into salvamira each frame.
        if (!inMira)
        {
            scriptCamera.salvamira = scriptCamera.cameraDistanceFromPlayer;
        }
        
         if(Input.GetKeyDown(KeyCode.B))
         {
            bulletTimeAttivo = !bulletTimeAttivo;
            // Turning bullet time off by key restores the rate from backupRateo and fills the
            // cooldown, so the next shot is allowed.
            if(!bulletTimeAttivo)
            {
                rateoArma =  backupRateo;
                rateoAttuale = rateoArma;
            }
            

         }
         // The meter drains by decrementoBullet per frame, not per second, and at 0 bullet time
         // switches off; the block below then runs in the same frame. Example: durataBullet 100
         // and decrementoBullet 1 give 100 frames of slow motion, refilled in 50 frames.
         if(bulletTimeAttivo)
         {
             AttivaBulletTime();
             bulletAttuale -= decrementoBullet;
             if(bulletAttuale < 0)
             {
                 bulletAttuale = 0;
                 bulletTimeAttivo = false;
             }
         }
         // While inactive, Time.timeScale is set back to 1 every frame and the meter refills at
         // twice the drain rate, capped at durataBullet.
         if(!bulletTimeAttivo)
         {
             DisattivaBulletTime();
             bulletAttuale +=decrementoBullet*2;
             if(bulletAttuale > durataBullet)
             {
                 bulletAttuale = durataBullet;
             }
         }


    }
    void FixedUpdate()
    {
        if(ricaricaRateo)
        {

            // Example: rateoArma 0.5 with the 0.01 step ends the cooldown after roughly 50 fixed
            // steps.
            rateoAttuale += rateoIncremento;

            if(rateoAttuale > rateoArma)
            {
                ricaricaRateo = false;
                // Clamping to exactly rateoArma matters because Spara compares the two for
                // equality.
                rateoAttuale = rateoArma;
            }
        }

    }
    void Mira()
    {
        inMira = true;
        controlloGioc.VelocitaInMiraOn();
        scriptCamera.cameraInMira = 1;
        controlloGioc.canJump = false;
        controlloGioc.canSneak = false;
        mirino.gameObject.SetActive(true);
        // The weapon's own controller replaces the character's while aiming; TogliMira puts
        // originalMecanim back.
        animator.runtimeAnimatorController = animatoreDaUsare;
        munizioni.text = inventProvv.munizioniInventario[tipoMunizioniUsate].ToString();


    }

    //rinominato in public per sicurezza
    public void TogliMira()
    {
        inMira = false;
        controlloGioc.VelocitaInMiraOff();
        scriptCamera.cameraInMira = 0;
        controlloGioc.canJump = true;
        controlloGioc.canSneak = true;
        animator.runtimeAnimatorController = originalMecanim;
        mirino.gameObject.SetActive(false);
    }

    void Spara()
    {
        // Only a full cooldown lets this through. A type-0 weapon or an empty slot plays the empty
        // sound instead, and both paths restart the cooldown, which spaces out repeated clicks.
        if (rateoAttuale == rateoArma)
        {
            if (tipoFuoco > 0 && inventProvv.munizioniInventario[tipoMunizioniUsate] > 0)
            {
                GetComponent<AudioSource>().PlayOneShot(suonoSparo);
                animator.SetTrigger("Sparo");
                switch (tipoFuoco)
                {
                    case 1: ArmaFuocoTipo1();
                        break;
                    case 2: ArmaFuocoTipo2();
                        break;
                }

                // Ammo drops by one per shot, however many rays type 2 casts.
                RiduciMunizioni();

            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(suonoMunizioniFinite);
            }

            rateoAttuale = 0;
            ricaricaRateo = true;
            
        }
    }

    void AttivaBulletTime()
    {
        backupRateo = rateoArma;
        bulletTimeAttivo = true;
        // 0.3 runs the game at 30% speed; backupRateo records rateoArma on every active frame.
        Time.timeScale = 0.3F;

    }

    void DisattivaBulletTime()
    {
        bulletTimeAttivo = false;
        Time.timeScale = 1;

    }

    void RiduciMunizioni()
    {

        // Decrements through EquipSystem, then refreshes the on-screen count from the same slot.
        inventProvv.RiduzioneMunizioni(tipoMunizioniUsate);

        munizioni.text = inventProvv.munizioniInventario[tipoMunizioniUsate].ToString();
    }

        /// <summary>
        /// The hit data goes into the colpito parameter and is used only inside this call. Objects
        /// tagged "Player" are ignored and anything else gets a bullet hole. Objects tagged
        /// "Nemico" also lose dannoArma through MoveForward and play its scream.
        /// </summary>
        void VerificaRayCast(Ray raggio, RaycastHit colpito, float distaMax)
        {
            if (Physics.Raycast(raggio, out colpito, distaMax))
            {

                if(colpito.collider.gameObject.tag != "Player")
                {
                    // The hole is lifted 0.01 along the surface normal so it draws over the
                    // surface, and turned so its -Z axis points along the normal. Parenting it to
                    // the hit transform makes it move with that object.
                    Vector3 posizioneBulletHole = colpito.point + colpito.normal * .01f;
                    Quaternion rotazioneBulletHole = Quaternion.FromToRotation(-Vector3.forward, colpito.normal);

                    GameObject istanzaBulletHolePrefab = (GameObject)Instantiate(bulletHolePrefab, posizioneBulletHole, rotazioneBulletHole);
                    istanzaBulletHolePrefab.transform.parent = colpito.transform;


                    if(colpito.collider.gameObject.tag == "Nemico")
                    {
                        MoveForward istanzaMovimento = colpito.collider.gameObject.GetComponent<MoveForward>();
                        istanzaMovimento.RiduciVita(dannoArma);
                        istanzaMovimento.SuonaUrlo();

                    }

                }


                

            }
        }
        void ArmaFuocoTipo1()
        {
          
            Vector2 pointUso = new Vector2(Screen.width / 2, Screen.height / 2);
            ray = Camera.main.ScreenPointToRay(pointUso);
            VerificaRayCast(ray, hit, distanzaArmaFuoco);
        }

        void ArmaFuocoTipo2()
        {
            //prendo il numero di colpi
            int numeroColpi = munizioniAllaVolta;
            int i = 0;

            //se il numero è dispari, setto il colpo in mezzo allo schermo
            if(munizioniAllaVolta % 2 != 0)
            {
                // An odd count fires one centre ray and removes it from numeroColpi, leaving an
                // even number to split between right and left.
                Vector2 pointUso = new Vector2(Screen.width / 2, Screen.height / 2);
                ray = Camera.main.ScreenPointToRay(pointUso);
                VerificaRayCast(ray, hit, distanzaArmaFuoco);
                numeroColpi -= 1;


            }

                        
            //se è pari, procedo con i sottrarre e sommare l'offset in orizzontale

            i = 1;
            //setto i colpi a destra rispetto al centrodello schermo
            do
            {
                
                // Each do-while runs at least once, so a numeroColpi/2 of 0 still casts one ray
                // per side. The divisor 2 - offsetX*i and 2 + offsetX*i gives unequal pixel gaps:
                // with width 1920, offsetX 0.1 and 3 rays, the centre ray is at 960, the right at
                // about 1010.5 and the left at about 914.3.
                Vector2 pointUso = new Vector2(Screen.width / (2 - offsetX*i), Screen.height / 2);
                ray = Camera.main.ScreenPointToRay(pointUso);
                VerificaRayCast(ray, hit, distanzaArmaFuoco);
                i++;

            }
            while (i <= numeroColpi/2);

            //setto i colpi a sinistra rispetto al centro dello schermo
            i = 1;
            do
            {
                Vector2 pointUso = new Vector2(Screen.width / (2 + offsetX*i), Screen.height / 2);
                ray = Camera.main.ScreenPointToRay(pointUso);
                VerificaRayCast(ray, hit, distanzaArmaFuoco);
                i++;

            }
            while (i <= numeroColpi/2);

        }
    


}
