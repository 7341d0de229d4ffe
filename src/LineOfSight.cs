/*
 * Gives an enemy a sight cone toward the Player-tagged object. While it is not alerted, each
 * LateUpdate measures the angle between the parent's forward and the player. Inside the cone it
 * casts a ray, and a first hit on the player within maxdistance alerts this script and the Monster
 * above it, plus nearby enemies. While alerted it recasts each frame and drives the Monster's
 * follow flag by distance.
 */
using UnityEngine;

public class LineOfSight : MonoBehaviour
{
    [SerializeField]
    private LineOfSight ally;
    [SerializeField]
    private Monster enemy;

    private Vector3 origin, fwd;
    private Ray ray;

    [SerializeField]
    private LogicControl2 player;

    public Transform target, parent;
    public RaycastHit hit;
    public float angle;
    public float mindistance;
    public float maxdistance;
    public bool alert = false;
    public bool callenemies = false;
    public Collider[] hitColliders;

	// Use this for initialization
	void Start ()
    {
        player = GameObject.FindWithTag("Player").GetComponent<LogicControl2>();  
        target = GameObject.FindWithTag("Player").GetComponent<Transform>();
        // The angle and the ray origin both come from the parent, so this object needs a parent
        // transform.
        parent = transform.parent.GetComponent<Transform>();
       
        enemy = GetComponentInParent<Monster>();
	}
	
	void LateUpdate ()
    {
        if (!alert)
        {
            DetectAngle();

            // Vector3.Angle returns degrees from 0 to 180, so this gives a 100-degree cone centred
            // on the parent's forward.
            if (angle <= 50)
            {
                RayCasting();
                CheckRaycastHit();
            }

        }

        if (alert)
        {
            RayCasting();
            KeepDistance();
        }
    }

    void DetectAngle()
    {
        Vector3 axis = target.position - parent.transform.position;
        Vector3 forward = parent.transform.forward;
        angle = Vector3.Angle(axis, forward);

    }

    void RayCasting()
    {

        // The ray starts one local y scale above the parent but takes the parent-to-player offset
        // as its direction, so it runs parallel to that line.
        origin = parent.transform.position + parent.transform.up * parent.transform.localScale.y;
        fwd = target.position - parent.transform.position;
        ray = new Ray(origin, fwd);
        Debug.DrawRay(origin, fwd); 
    }


    void CheckRaycastHit()
    {
        // Only the first collider within 100 units counts, so anything between the enemy and the
        // player blocks sight.
        if (Physics.Raycast(ray, out hit, 100))
        {
            if (hit.collider.tag == "Player" && hit.distance <= maxdistance)
            {
                SetAlert();
            }
        }
    }



    void SetAlert()
    {
        alert = true;
        enemy.alert = true;
        SearchAlly();
    }

    void KeepDistance()  //lo scambio fra vero e falso deve avvenire anche se alert è true, facendo in modo di mantenere il nemico sempre in allerta di fronte al  player
    {
        if (Physics.Raycast(ray, out hit, 100))
        {
            // With mindistance 2 and maxdistance 10, a player hit at 1 stops following, at 5
            // follows, and at 20 also clears both alerts. A hit on any other collider keeps
            // following.
            if(hit.collider.tag == "Player" && hit.distance < mindistance)
            {
                enemy.follow = false;
            }
            else
            {
                enemy.follow = true;
            }

            if (hit.collider.tag == "Player" && hit.distance >= maxdistance * 2)
            {
                enemy.follow = false;
                enemy.alert = false;
                alert = false;
            }
        }
    }

    void SearchAlly()
    {
        hitColliders = Physics.OverlapSphere(enemy.transform.position, 10);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            // Skips the Monster's own object and alerts every other collider tagged Enemy within
            // 10 units, once per collider found.
            if(enemy.gameObject != hitColliders[i].gameObject && hitColliders[i].GetComponent<Collider>().gameObject.tag == "Enemy")
            {

                Debug.Log(hitColliders[i].gameObject.name);
                ally = hitColliders[i].gameObject.GetComponentInChildren<LineOfSight>();
                // SetAlertAlly does not call SearchAlly, so the alert spreads only one step from
                // the enemy that saw the player.
                ally.SetAlertAlly();
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 10);
    }

    void SetAlertAlly()
    {
        alert = true;
        enemy.alert = true;
    }
}
