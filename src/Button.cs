/*
 * Forwards mouse presses and releases on this object's collider to target as SendMessage calls by
 * name. No message is sent if target is unset or the name is empty, and a target without a
 * matching method raises no error.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject target;
    public string downMessage = "OnClickDown";
    public string upMessage = "OnClickUp";

    void OnMouseDown()
    {
        if (target && downMessage.Length > 0)
            target.SendMessage(downMessage, SendMessageOptions.DontRequireReceiver);
    }

    void OnMouseUp()
    {
        if (target && upMessage.Length > 0)
            target.SendMessage(upMessage, SendMessageOptions.DontRequireReceiver);
    }
}
