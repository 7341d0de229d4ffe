/*
 * The player's position along x, read by Scroll; taken from the transform each frame.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float pos;

    void Update()
    {
        pos = transform.position.x;
    }
}
