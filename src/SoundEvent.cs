/*
 * Plays sounds on the attached AudioSource: one random clip from soundWalk for each step, and the
 * slash clip.
 */
using UnityEngine;

public class SoundEvent : MonoBehaviour
{
    public AudioClip[] soundWalk;
    public AudioClip slash;

    private int k;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Play()
    {
        // The int Range excludes its upper bound, so k is always a valid index into soundWalk.
        k = UnityEngine.Random.Range(0, soundWalk.Length);
        GetComponent<AudioSource>().PlayOneShot(soundWalk[k]);
    }

    void PlaySlash()
    {
        GetComponent<AudioSource>().PlayOneShot(slash);
    }
}
