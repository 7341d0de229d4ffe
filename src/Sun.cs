/*
 * At start, marks giveLight as true when a Light component is attached. Nothing in this code sets
 * it back to false.
 */
using UnityEngine;



[AddComponentMenu("Environments/Sun")]
public class Sun : MonoBehaviour 
{
    public float _maxLumSole;
    public float _minLumSole;
    public float _maxLumFlare;
    public float _minLumFlare;

    public bool giveLight;

	
    void Start() {

        if (GetComponent<Light>() != null)
        {
            giveLight = true;
        }



    }
}
