/*
 * Turns an alerted monster toward the player each frame, walking forward while follow is set and
 * no attack is playing, and otherwise counting down a melee attack. ApplyDamage lowers health and,
 * if the monster was not alert, sets attacked so that Update asks the child LineOfSight to
 * SetAlert after 0.8 seconds. Death disables the collider and this script, which stops Update.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
	private Transform target;
	public Vector3 lastSeenPosition;
	private Animator animator;
	public float speed = 0;
	public float velocity;
	public float gravity;
    public float attacktimer;
    public float attackdelay;
    public float original;
    public int health;
    public int defense;
    public Animator giocatore;


    public bool follow;
	public bool alert;
	public bool attacked;

    public AudioClip hurt;
    public AudioClip[] sounds;
    [SerializeField] LineOfSight LOS;
	private float angle;
	private float timer;
	private CharacterController controller;
	private Vector3 moveDirection;

	void Start()
	{
        // original keeps the inspector value of attacktimer so that AttackMelee can restore it
        // after each attack.
        original = attacktimer;
        LOS = GetComponentInChildren<LineOfSight>();
		controller = GetComponent<CharacterController>();
		target = GameObject.FindWithTag ("Player").GetComponent<Transform> ();
        giocatore = GameObject.FindWithTag("Player").GetComponent<Animator>();
        
        timer = 0.8f;
		animator = GetComponent <Animator>();
		if(animator.layerCount >= 2)
		{
			animator.SetLayerWeight(1,1);
		}
	}
	void Update ()
	{
		if (alert) 
		{
			transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
			lastSeenPosition = target.transform.position;
			if(follow && target != null && animator.GetInteger("Attack") == 0)
			{
				MoveTowardTarget ();
			}
			if (!follow) 
			{
				animator.SetInteger("Walk", 0);
				AttackMelee();
			}
		}
		if (!alert && attacked) 
		{
			timer -= Time.deltaTime;
			if (timer <= 0) 
			{
				LOS.SendMessage("SetAlert",SendMessageOptions.DontRequireReceiver);
				Debug.Log("Called");
				attacked = false;
				// Resetting the timer to 0.8 lets a later hit start a fresh delay.
				timer = 0.8f;
			}
		} 
	}
	void MoveTowardTarget ()
	{
		animator.SetInteger ("Walk", 1);
		transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
		moveDirection = new Vector3 (0,0,1);
		moveDirection = transform.TransformDirection (moveDirection);
		moveDirection *= velocity;
		// moveDirection is rebuilt on every call, so the downward part is never accumulated
		// between frames.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move (moveDirection * Time.deltaTime);
	}
	//quando la spada entra in contatto col monster fa un danno proporzionato alla forza del player
	void ApplyDamage (int damage) {
        if (!alert && health > 0)
        {
            attacked = true;
        }
        if (defense <= damage)
        {
            // Random.Range with ints excludes its upper bound, so damage 10 against defense 4
            // removes 7 to 10 health.
            health -= damage - Random.Range(0, defense);
            Debug.Log(health);
            if (health > 0)
            {
                animator.SetTrigger("hurt");
                GetComponent<AudioSource>().PlayOneShot(hurt);
            }
        }
        else {
            Debug.Log("Non riesci a far breccia nella difesa nemica");
        }
        if (health < 1)
        {
            animator.SetTrigger("death");
            GetComponent<Collider>().enabled = false;
            // Disabling this component stops Update, so a dead monster no longer turns, moves or
            // attacks.
            this.enabled = false;
        }
    }
    //Se nel monster entra il player lo attacca
    void AttackMelee()
    {
        // The countdown falls by attackdelay each frame, not each second.
        attacktimer -= attackdelay;
        if (attacktimer <= 0)
        {
            Debug.Log("TI picchio!");
            attacktimer = original;

        }
    }

}
