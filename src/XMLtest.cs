/*
 * An empty component with no behaviour.
 */
using UnityEngine;

public class XMLtest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
