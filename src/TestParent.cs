/*
 * Every frame, makes oggetto a child of mano.
 */
using UnityEngine;

public class TestParent : MonoBehaviour
{
    public Transform mano;
    public Transform oggetto;

    void Start()
    {
        
    }


    void Update()
    {
        oggetto.SetParent(mano);
    }
}
