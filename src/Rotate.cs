/*
 * Turns this object around its local Y axis every frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void RotateLeft()
    {
        // Slerp at t gives about t times 10 degrees, so at 60 fps t is about 0.067 and the turn is
        // roughly 0.67 degrees per frame.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, transform.localRotation * Quaternion.Euler(0, 10, 0), 4 * Time.deltaTime);
    }

    // Update is called once per frame
    void Update()
    {
        RotateLeft();
    }
}
