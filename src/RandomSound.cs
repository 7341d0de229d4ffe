/*
 * Plays a random clip from suoni at this object's position at a random volume between 0.1 and 0.4,
 * then waits a random time between min and max before the next one. Pressing H plays the encounter
 * clip on the attached AudioSource.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour
{
    //Il Personaggio emetterà suoni randomici prendendoli dall'array
    public AudioClip[] suoni;
    public float timer;
    public float vol;
    public float min;
    public float max;
    public AudioClip encounter; //Musica di encounter


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayMusic (true);
        }

        // The timer counts down by frame time, and when it reaches zero PlaySound picks the next
        // clip and resets it.
        if(timer <= 0)
        {
            PlaySound();
        }
        else
        {
            
            timer -= Time.deltaTime;
        }
    }

    void PlaySound()
    {
        // Choosing the next delay here means each sound schedules the one after it.
        timer = Random.Range (min,max);
        vol = Random.Range (0.1f,0.4f);
        // PlayClipAtPoint plays through a temporary source, so sounds can overlap with the
        // encounter music.
        AudioSource.PlayClipAtPoint(suoni[Random.Range(0,suoni.Length)],transform.position,vol);
    }

    void PlayMusic(bool sight)
    {
        if (sight == true)
        {
            GetComponent<AudioSource>().PlayOneShot(encounter);
        }
    }
    
    
}
