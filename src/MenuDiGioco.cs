using UnityEngine;

public class MenuDiGioco : MonoBehaviour {

	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
