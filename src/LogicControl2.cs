/*
 * Moves the player with a CharacterController and keeps an Animator in step with it. Update works
 * only while Health is above 0 and allowed is set. It builds a horizontal move from the input axes
 * scaled by velocity and weight. On the ground it then handles sprint, the sneak toggle, jump
 * start and speed easing; in the air it adds up gravity instead. Finally it moves the controller
 * with the vertical speed. LateUpdate turns the body to the camera's flat forward and passes the
 * axes to the Animator. The short methods at the end forward combo and weapon collider changes to
 * WeaponMelee and EquipSystem, or set the aiming speed.
 */
using UnityEngine;

public class LogicControl2 : MonoBehaviour
{
    [SerializeField]
    private Animator animator;
    private float speed;
    [SerializeField]
    private float h;
    [SerializeField]
    private float v;
    /// <summary>
    /// Multiplies velocity in InputWASD, so a weight of 0 stops horizontal movement while gravity
    /// still applies.
    /// </summary>
    public float weight;
    /// <summary>
    /// Counter that Correre raises and Camminare lowers. When it passes its bounds, one frame skips
    /// the speed easing and clamps the counter back.
    /// </summary>
    private float corsa;
    [SerializeField]
    private float speedmassima;
    [SerializeField]
    private float speedminima;
    [SerializeField]
    private float speedMira;
    [SerializeField]
    private float speedSneaking;
    [SerializeField]
    private float coeff;
    protected CharacterController controller;
    private bool grounded;
    private bool notCamera;
    /// <summary>
    /// Current horizontal speed: Correre and Camminare ease it, while Sneaking and the aim methods
    /// set it outright.
    /// </summary>
    private float velocity;
    private bool idle;
    [SerializeField]
    private float jumpspeed;
    [SerializeField]
    private float health;
    /// <summary>
    /// Vertical speed copied into moveDirection.y each frame; tempoCaduta beside it counts seconds
    /// in the air and starts at -0.4 on a jump.
    /// </summary>
    private float velocitàVerticale;
    private float tempoCaduta;
    public bool switchCamminata;
    [SerializeField]
    private bool lockOnMode;
    public bool canJump;
    public bool canSneak;
    public bool canSprint;
    public bool sneakingMode;
    private EffettiCamera scriptEffettiCamera;
    public bool allowed;

    protected Vector3 moveDirection = Vector3.zero;
    [SerializeField]
    protected float gravity = 20;

    public Transform testRoot;
    public float rotationApplied;
    [SerializeField]
    private WeaponMelee scriptArmiMischia;
    private EquipSystem scriptGestioneEquip;

    public float Health { get { return health; } set { health = value; } }

    public bool LockOnMode { get { return lockOnMode; } set { lockOnMode = value; } }

    // Use this for initialization
    void Start()
    {
        canJump = true;
        canSneak = true;
        canSprint = true;

        lockOnMode = false;

        switchCamminata = false;
        scriptEffettiCamera = GameObject.FindWithTag("MainCamera").GetComponent<EffettiCamera>();
        if (!scriptEffettiCamera) { Debug.Log("Non trovo lo script per gli Image Effects della camera!"); }
        animator = GetComponent<Animator>();
        if (!animator) { Debug.Log("Errore, manca l'Animator al Player!"); }

        if (animator && animator.layerCount >= 2)
        {
            animator.SetLayerWeight(1, 1);
        }

        controller = GetComponent<CharacterController>();
        if (!controller) { Debug.Log("Errore, manca il Character controller al Player!"); }
        scriptGestioneEquip = GetComponentInChildren<EquipSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Health <= 0) { Debug.Log("morto"); }

        // Move is inside this block, so while dead or not allowed the player does not even fall.
        if (Health > 0 && allowed)
        {
            InputWASD();

            if (controller.isGrounded == true)
            {
                InizializzazioniGrounded();

                if (canSprint)
                {
                    // Sprint starts only while moving forward with the button held, and ends on
                    // backward input or on release. With v at 0 and the button still held, the
                    // last state stays.
                    if (v > 0 && Input.GetButton("sprint"))
                    {
                        switchCamminata = true;

                        animator.SetBool("sprint", true);

                    }
                    else if (v < 0 || Input.GetButtonUp("sprint"))
                    {
                        switchCamminata = false;

                        animator.SetBool("sprint", false);
                    }
                }
                else /* serve per il mutual exclude con canSprint durante il salto */
                {
                    // canSprint is false only on the frame a jump starts, because
                    // InizializzazioniGrounded resets it to true just before checking the jump.
                    switchCamminata = false;
                }
                if (canSneak)
                {
                    if (Input.GetButtonDown("sneak"))
                    {
                        // Toggles on each press. While canSneak is false the Animator flag is
                        // forced off, but sneakingMode keeps its value.
                        sneakingMode = !sneakingMode;
                    }
                    animator.SetBool("sneaking", sneakingMode);
                } else animator.SetBool("sneaking", false);



                if (switchCamminata)
                { scriptEffettiCamera.DofSprint(1); Correre(); }

                else { Camminare(); scriptEffettiCamera.DofSprint(0); }

                // Runs after Correre or Camminare, so the sneaking speed replaces the eased value,
                // and the next frame's easing starts from it.
                if (sneakingMode) { Sneaking(); }
            }
            else //is falling air?
            {
                InCaduta();
            }
            // On the ground this is a small downward push, for example gravity 20 at 0.02 seconds
            // gives -0.4, which keeps the controller against the floor. In the air it is the
            // accumulated jump or fall speed.
            moveDirection.y = velocitàVerticale;
            controller.Move(moveDirection * Time.deltaTime);
        }
    }

    void LateUpdate() /* va in late, indipendentemente dalle regole su rigibody kinematic, trigger e altro, per non creare bug di rotazioni non volute della camera */
    {
        RoteazionePersonaggioinBaseallaCamera();
    }


    void InputWASD()
    {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");

        moveDirection = new Vector3(h, 0, Input.GetAxis("Vertical"));
        // TransformDirection maps the input into world space, so forward input follows the body's
        // forward, which LateUpdate keeps aligned with the camera.
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= (velocity * weight);
    }

    /// <summary>
    /// Yaws testRoot to h times 45, 90 or -45 degrees depending on the sign of v; with h at 1 and v
    /// at 0 that is 90 degrees.
    /// </summary>
    void RoteazioneScript()
    {
        if (v > 0)
        { rotationApplied = h * 45; }
        else if (v == 0)
        { rotationApplied = h * 90; }
        else if (v < 0)
        { rotationApplied = h * -45; }

        testRoot.transform.eulerAngles = new Vector3(testRoot.transform.eulerAngles.x
                                  , rotationApplied
                                  , testRoot.transform.eulerAngles.z);
    }

    void InizializzazioniGrounded()
    {
        tempoCaduta = 0.0f;
        velocitàVerticale = -gravity * Time.deltaTime;
        grounded = true;
        animator.SetBool("jumping", false);
        animator.SetBool("falling", false);
        canSprint = true;
        // Jumping is refused while the Animator is sneaking. Starting the air timer at -0.4 delays
        // the falling flag until about 1.4 seconds after takeoff.
        if (Input.GetButtonDown("jump") && !animator.GetBool("sneaking") && canJump)
        {
            canSprint = false;
            tempoCaduta = -0.4f;
            velocitàVerticale = jumpspeed;
            animator.SetBool("jumping", true);
        }
    }

    void InCaduta()
    {
        switchCamminata = false;
        tempoCaduta += Time.deltaTime;
        grounded = false;
        // Gravity is taken off once per frame, so gravity 20 over half a second removes 10 units
        // per second of vertical speed.
        velocitàVerticale -= gravity * Time.deltaTime;
        // Falling is flagged only after more than a second in the air, so short drops keep their
        // current animation.
        if (tempoCaduta > 1)
        {
            animator.SetBool("falling", true);
            animator.SetBool("jumping", false);
        }
    }

    void RoteazionePersonaggioinBaseallaCamera()
    {
        Vector3 cameraF = Camera.main.transform.forward;
        cameraF.y = 0;
        GetHV(cameraF);
    }

    void GetHV(Vector3 camera)
    {
        if(animator && Health > 0 && allowed)
        {
           // Skipped while dead or not allowed, so the body then stops turning with the camera.
           transform.LookAt(transform.position + camera);
            animator.SetFloat("v", v, 0f, Time.deltaTime);
            animator.SetFloat("h", h, 0f, Time.deltaTime);
        }
    }

    void Correre()
    {
        if (corsa <= 1.1)
        {
            corsa += Time.deltaTime * 1.5f;
            // Each frame closes deltaTime times coeff of the remaining gap; coeff 5 at 0.02
            // seconds closes 10 percent. corsa passes 1.1 after about 0.73 seconds.
            velocity = Mathf.Lerp(velocity, speedmassima, Time.deltaTime * coeff);
        }
        else { corsa = 1; }
    }

    void Camminare()
    {
        if (corsa >= 0) 
        {
            corsa -= Time.deltaTime * 1.0f;
            // Walking closes the gap 1.5 times faster than sprinting, with the same per-frame
            // rule.
            velocity = Mathf.Lerp(velocity, speedminima, Time.deltaTime * coeff * 1.5f);
        }
        else { corsa = 0; }
    }

    void Sneaking()
    {
        velocity = speedSneaking;
    }

    void AnnullaAllowed()
    {
        animator.SetBool("Allowed", false);
    }

    public void FinisciAttacco()
    {
        scriptArmiMischia.AnnullaProssimoAttacco();
    }

    public void ProssimoAtk()
    {
        scriptArmiMischia.FinestraProssimoAttacco();
    }

    private void AttivaTriggerArma()
    {
        // Enables the first BoxCollider under the equipped weapon object, the same one
        // DisattivaTriggerArma turns off again.
        scriptGestioneEquip.ArmaOggettoEquipaggiata.gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
    }

    private void DisattivaTriggerArma()
    {
        scriptGestioneEquip.ArmaOggettoEquipaggiata.gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
    }

    public void VelocitaInMiraOn()
    {
        // On grounded frames Correre or Camminare then ease velocity from this value back toward
        // their own targets.
        velocity = speedMira;
    }

    public void VelocitaInMiraOff()
    {
        velocity = speedminima;
    }
}
