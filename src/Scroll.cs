/*
 * Scrolls this object along x from player.pos times speed, wrapped into one 32-unit span and
 * negated. For example, pos 5 and speed 2 give 10, so x = -10; pos 20 gives 40 - 32 = 8; pos -3
 * gives -6 + 32 = 26.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
    public float speed;
    Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        float x = player.pos * speed;

        if (player.pos < 0)
            x += 32;

        // Removes whole multiples of 32, so positive values wrap into 0 to 32.
        x -= (int)(x / 32) * 32;

        Vector3 v = transform.position;
        transform.position = new Vector3(x * -1, v.y, v.z);
    }
}
