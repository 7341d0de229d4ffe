/*
 * Drives a character from input through an Animator. Each Update turns the body to the camera's
 * flat forward and feeds the movement axes into Speed, Direction and Turn. It also toggles crouch,
 * applies the equip slot to Animator flags and two inventario objects, and fires attack, aim and
 * shot triggers depending on the current state of layer 0. OnAnimatorMove turns the Animator's
 * root motion into Rigidbody velocity. The ammo count is read from the Animator at start and
 * written back after every shot, so the field and the parameter stay in step.
 */
using UnityEngine;

public class LogicControl : MonoBehaviour
{
    /// <summary>
    /// Damping time in seconds for Direction and Turn; Speed is set with no damping.
    /// </summary>
    [SerializeField]
    private float DirectionDampTime = .25f;
    [SerializeField]
    private Animator animator;
    private float speed;
    private float h;
    private float v;
    private int ammo;
    [SerializeField]
    private int equip;

    /// <summary>
    /// Needs at least two entries: index 0 is shown for slot 3 and index 1 for slot 2.
    /// </summary>
    public Transform[] inventario;
    public float velocityadjuster;
    public AudioClip fus;
    public Transform Fus;
    public Transform Superman;
    // Use this for initialization
    void Start()
    {
        equip = 1;
        animator = GetComponent<Animator>();
        // Layer 1 gets full weight only when it exists, since SetLayerWeight needs a valid layer
        // index.
        if (animator.layerCount >= 2)
        {
            animator.SetLayerWeight(1, 1);
        }
        ammo = animator.GetInteger("Ammo");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraF = Camera.main.transform.forward;
        // Zeroing y keeps LookAt from tilting the body when the camera looks up or down.
        cameraF.y = 0;
        transform.LookAt(transform.position + cameraF);

        if (animator)
        {

            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
            animator.SetFloat("Speed", v, 00, Time.deltaTime);
            animator.SetFloat("Direction", h, DirectionDampTime, Time.deltaTime);
            animator.SetFloat("Turn", h, DirectionDampTime, Time.deltaTime);
            // Both crouch checks read the same state of layer 0 in the same frame, so one press
            // takes at most one branch: Idle turns crouch on and CrouchLoop turns it off.
            if (Input.GetButtonDown("crouch"))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("Idle"))
                {
                    animator.SetBool("crouch", true);


                }

            }


            if (Input.GetButtonDown("crouch"))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("CrouchLoop"))

                    animator.SetBool("crouch", false);


            }
            // The slot is applied before the number keys are read, so a new choice takes effect on
            // the next frame.
            switch (equip)
            {
                case 1:
                    animator.SetBool("Pistola", false);
                    animator.SetBool("Bastone", false);
                    inventario[0].gameObject.SetActive(false);
                    inventario[1].gameObject.SetActive(false);
                    break;
                case 2:
                    animator.SetBool("Pistola", true);
                    animator.SetBool("Bastone", false);
                    inventario[0].gameObject.SetActive(false);
                    inventario[1].gameObject.SetActive(true);
                    break;
                case 3:
                    animator.SetBool("Pistola", false);
                    animator.SetBool("Bastone", true);
                    inventario[0].gameObject.SetActive(true);
                    inventario[1].gameObject.SetActive(false);
                    break;


            }
            // GetKey is used rather than GetKeyDown, so while several keys are held the last check
            // wins, which is key 3.
            if (Input.GetKey(KeyCode.Alpha1))
            {
                equip = 1;
            }
            if (Input.GetKey(KeyCode.Alpha2))
            {
                equip = 2;
            }
            if (Input.GetKey(KeyCode.Alpha3))
            {
                equip = 3;
            }
            // The staff's first attack needs Idle or Run. With the pistol this branch does
            // nothing, and the shot is handled by the Aim check further down.
            if (Input.GetButtonDown("Attack1"))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("Idle") || stateInfo.IsName("Run"))
                {


                    if (animator.GetBool("Bastone"))
                    {
                        animator.SetTrigger("Attack1");
                    }
                }

            }
            if (Input.GetButtonDown("Attack2"))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("Idle") || stateInfo.IsName("Run"))
                {
                    if (animator.GetBool("Bastone") && !animator.GetBool("Pistola"))
                    {
                        animator.SetTrigger("Attack2");
                    }

                }


            }
            // Aiming starts only from Idle or Run while Attack2 is held, and releasing the button
            // clears it in any state.
            if (Input.GetButton("Attack2"))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("Idle") || stateInfo.IsName("Run"))
                {
                    if (!animator.GetBool("Bastone") && animator.GetBool("Pistola"))
                    {
                        animator.SetBool("Mira", true);
                    }
                }
            }

            if (Input.GetButtonUp("Attack2"))
            {
                if (animator.GetBool("Mira"))
                {
                    animator.SetBool("Mira", false);
                }
            }

            if (Input.GetButtonDown("Attack1"))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Aim"))
                {
                    animator.SetTrigger("Attack1");
                    // Starting from 12, thirteen shots count down to -1 and the fourteenth sets
                    // the value back to 12. The Attack1 trigger fires on every one of them.
                    if (ammo > -1)
                    {
                        ammo--;
                        animator.SetInteger("Ammo", ammo);
                    }
                    else
                    {
                        ammo = 12;
                        animator.SetInteger("Ammo", ammo);
                    }
                }
            }
        }

    }

    void OnAnimatorMove()
    {
        // Dividing deltaPosition by deltaTime turns this frame's root motion into units per
        // second. The Rigidbody's own y velocity is kept, so falling still works, and the result
        // is scaled by velocityadjuster.
        Vector3 v = animator.deltaPosition / Time.deltaTime;
        v.y = GetComponent<Rigidbody>().velocity.y;
        GetComponent<Rigidbody>().velocity = v * velocityadjuster;
    }
}
