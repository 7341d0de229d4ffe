/*
 * At start, looks up the player's Animator and CharacterController and logs an error for either
 * one that is missing. If the Animator has at least two layers, it sets the weight of layer 1 to
 * full. Update does nothing.
 */
using UnityEngine;

public class ControlloMovimentiAdam : MonoBehaviour
{
    Animator animator;
    CharacterController controller;
    float h;
    float v; 

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();

        if(!animator)
        {
            Debug.Log("Errore, manca l'Animator al Player!");
        }

        // Layer 1 exists only when the layer count is 2 or more, so the weight is set only in that
        // case.
        if(animator && animator.layerCount >= 2)
        {
                animator.SetLayerWeight(1, 1);
        }

        controller = GetComponent<CharacterController>();
        if(!controller)
        {
            Debug.Log("Errore, manca il Character controller al Player!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
}
