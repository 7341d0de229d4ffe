/*
 * When the Player enters, asks this object and its ancestors to run SegnalaFineQuest.
 */
using UnityEngine;

public class TriggerFineQuest : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            SendMessageUpwards("SegnalaFineQuest");
        }
    }
}
