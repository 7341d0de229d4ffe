/*
 * Player-controlled subclass of Unit that turns the inputs into Unit's fields before calling
 * Unit's own Update last. Mouse X turns the character around Y. Mouse Y adds up into a clamped
 * camera pitch, applied on top of the character's facing. The WASD input is normalised and
 * converted to world space. Space sets jump only when the inherited controller reports grounded,
 * and either Shift key sets running.
 */
using UnityEngine;

public class UnitPlayer : Unit
{
    /// <summary>
    /// Total pitch from Mouse Y without frame-time scaling, clamped each frame to plus or minus
    /// cameraPitchMax.
    /// </summary>
    float cameraRotX = 0;
    /// <summary>
    /// With 45, the camera can tilt at most 45 degrees up or down from the character's forward
    /// direction.
    /// </summary>
    public float cameraPitchMax = 45;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        // Rotate Character around Y
        transform.Rotate(0, Input.GetAxis("Mouse X") * turnSpeed * Time.deltaTime, 0);

        // Pitch the Main Camera around local X with the Mouse Y
        cameraRotX -= Input.GetAxis("Mouse Y");
        // Clamp the pitch
        cameraRotX = Mathf.Clamp(cameraRotX, -cameraPitchMax, cameraPitchMax);

        // Apply Player's look direction to Camera
        Camera.main.transform.forward = transform.forward;
        // Apply Camera Pitch
        Camera.main.transform.Rotate(cameraRotX, 0, 0);

        // Get Horizontal & Vertical Movement
        move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // Normalize Movement
        move.Normalize();
        // Convert Direction to Worldspace (local -> world)
        move = transform.TransformDirection(move);

        // If Jump is pressed
        if (Input.GetKey(KeyCode.Space) && control.isGrounded)
        {
            // Jump
            jump = true;
        }

        // Run
        running = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

        // Call the original Update
        base.Update();
    }   
}
