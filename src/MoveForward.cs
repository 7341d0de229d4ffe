/*
 * Makes this enemy chase the player through a NavMeshAgent and take damage that is reduced by a
 * random roll against its defence. The hit sound plays on every hit, and the object is destroyed
 * once its energy drops below 1.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{
    public Transform player;

    public float i;
    NavMeshAgent agent;
    public AudioSource miao;
    public AudioClip whilm;

    //Difesa e Vita dei Nemici
    public int energia;
    public int difesa;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }


    void Update()
    {
        // The destination is set again every frame, so the agent keeps following a moving player.
        agent.SetDestination(player.position);
    }

    public void SuonaUrlo()
    {
        miao.PlayOneShot(whilm);
    }

    public void RiduciVita(int danno)
    {
        // Random.Range with ints excludes the upper bound, so with danno 5 and difesa 4 between 0
        // and 3 is taken off, giving 2 to 5; with difesa 0 nothing is taken off.
        int dannoEffettivo = danno - UnityEngine.Random.Range(0, difesa);

        // At least 1 damage always lands, even when defence is higher than the hit.
        if (dannoEffettivo < 1)
        {
            dannoEffettivo = 1;
        }
       
        energia -= dannoEffettivo;

        miao.PlayOneShot(whilm);

        if (energia < 1)
        {
            Destroy(gameObject);
        }
    }
}
