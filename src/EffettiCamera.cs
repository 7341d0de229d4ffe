/*
 * The camera's image effects. DofSprint(1) turns the sprint depth of field on, DofSprint(0) off.
 */
using UnityEngine;

public class EffettiCamera : MonoBehaviour
{
    public bool dofSprintAttivo;

    public void DofSprint(int attiva)
    {
        dofSprintAttivo = attiva == 1;
    }
}
