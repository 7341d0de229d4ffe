/*
 * Counts time up while avvio is set and shows it in the GUIText. Each time the Player enters the
 * trigger, the AudioSource plays. The first entry starts the count and hides area; the next stops
 * the count and hides area2.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public float tempo;
    public bool avvio;
    public Transform area;
    public Transform area2;
    public AudioClip musica;

    void Start()
    {
    }

    // Update è chiamato ogni frame
    void Update()
    {
        if(avvio)
        {
            tempo +=  Time.deltaTime;
            GetComponent<GUIText>().text = tempo + "";
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            //Avvio musica(usare trigger)
            GetComponent<AudioSource>().Play();

            if(!avvio)
            {
                // Each Player entry flips avvio, so entering twice stops the count.
                avvio = true;
                area.gameObject.SetActive(false);
            }
            else
            {
                avvio = false;
                area2.gameObject.SetActive(false);
            }
        }
    }
}
