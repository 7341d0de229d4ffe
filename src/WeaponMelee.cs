/*
 * Runs the player's melee combo. While attacks are allowed and the player's CharacterController is
 * grounded, fire or fire2 either starts a combo at count 0 or continues one once
 * FinestraProssimoAttacco has opened the window. Each hit raises the count, up to maxCombo.
 * AnnullaProssimoAttacco ends the combo, resets the count and blocks attacks for a cooldown of
 * delayMelee seconds, which Update counts down. Blocking with parata only logs messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMelee : MonoBehaviour
{
    public bool prossimoAttacco;
    public LogicControl2 giocatoreScript;
    private bool canAttack;
    public int comboCount;
    public int maxCombo;

    public Animator animator;

    public byte tipoArma;
    public string nomeArma;
    public int dannoArma;
    public GameObject hitHole;
    public float velocitàArma;

    public AudioClip suonoColpo;
    public AudioClip suonoSwing1;
    public AudioClip suonoSwing2;
    public AudioClip suonoParata;

    /// <summary>
    /// delayMelee is the cooldown length; attualeDelay is the time left, refilled from delayMelee
    /// when it runs out.
    /// </summary>
    public float delayMelee;
    public float attualeDelay;

    // Use this for initialization
    void Start()
    {
        giocatoreScript = gameObject.GetComponentInParent<LogicControl2>();
        animator = GetComponentInParent<Animator>();
        canAttack = true;
        attualeDelay = delayMelee;
    }

    // Update is called once per frame
    void Update()
    {
        if (canAttack && giocatoreScript.GetComponent<CharacterController>().isGrounded)
        {
            // With maxCombo 3, presses at counts 0, 1 and 2 attack, and a fourth is ignored until
            // AnnullaProssimoAttacco sets the count back to 0.
            if (comboCount < maxCombo)
            {


                if (Input.GetButtonDown("fire"))
                {
                    if (comboCount == 0)
                    {
                        animator.SetBool("comboIniziata", true);
                        // DisattivaAll raises the count before the trigger, so the Animator sees
                        // countCombo 1 with the first attack.
                        DisattivaAll();
                        animator.SetTrigger("atkLeggero");
                    }
                    else if (prossimoAttacco)
                    {
                        DisattivaAll();
                        animator.SetTrigger("atkLeggero");
                    }

                }
                if (Input.GetButtonDown("fire2"))
                {
                    if (comboCount == 0)
                    {
                        animator.SetBool("comboIniziata", true);
                        DisattivaAll();
                        animator.SetTrigger("atkPesante");
                    }
                    else if (prossimoAttacco)
                    {
                        DisattivaAll();
                        animator.SetTrigger("atkPesante");
                    }
                }
            }
        }
        // Holding parata logs every frame only while no combo is running.
        if (comboCount == 0 && Input.GetButton("parata"))
        {
            Debug.Log("Parando riduci i danni di tot percento!");
        }
        else if (Input.GetButtonUp("parata"))
        {
            Debug.Log("Hai finito di parare, i danni son tornati normali");
        }
        if (!canAttack)
        {
            attualeDelay -= Time.deltaTime;
            // With delayMelee 0.5 at 60 frames per second, about 31 frames pass before the value
            // drops below zero.
            if (attualeDelay < 0)
            {
                canAttack = true;
                attualeDelay = delayMelee;
            }
        }
    }

    void DisattivaAll()
    {
        comboCount++;
        animator.SetInteger("countCombo", comboCount);
        animator.SetBool("Allowed", false);
        // Each attack closes the continuation window, so the next attack needs another
        // FinestraProssimoAttacco call.
        prossimoAttacco = false;
        animator.SetBool("prossimoAttacco", false);
    }
    public void FinestraProssimoAttacco()
    {
        prossimoAttacco = true;
        animator.SetBool("prossimoAttacco", true);
    }

    public void AnnullaProssimoAttacco()
    {
        animator.SetBool("Allowed", true);
        animator.SetBool("comboIniziata", false);
        comboCount = 0;
        prossimoAttacco = false;
        animator.SetBool("prossimoAttacco", false);
        canAttack = false;
    }
    
}
