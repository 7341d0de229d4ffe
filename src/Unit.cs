/*
 * Base of UnitPlayer: moves the CharacterController by move, walking or running, jumps when jump
 * is set on the ground, and falls under gravity.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    protected CharacterController control;
    protected Vector3 move;
    protected bool jump;
    protected bool running;

    public float turnSpeed = 90;
    public float walkSpeed = 3;
    public float runSpeed = 6;
    public float jumpSpeed = 5;
    public float gravity = 20;

    private float verticalSpeed;

    public virtual void Start()
    {
        control = GetComponent<CharacterController>();
    }

    public virtual void Update()
    {
        if (control.isGrounded)
        {
            verticalSpeed = jump ? jumpSpeed : 0;
            jump = false;
        }
        verticalSpeed -= gravity * Time.deltaTime;

        Vector3 motion = move * (running ? runSpeed : walkSpeed);
        motion.y = verticalSpeed;
        control.Move(motion * Time.deltaTime);
    }
}
