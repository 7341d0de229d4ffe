/*
 * On touching an object tagged "Nemico", it disables its own BoxCollider so it strikes once, then
 * applies dannoArma through MoveForward.RiduciVita.
 */
using UnityEngine;

public class DannoMelee : MonoBehaviour {

    public int dannoArma;

	// Use this for initialization
	void Start () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Nemico")
        {
            GetComponent<BoxCollider>().enabled = false;
            other.GetComponent<MoveForward>().RiduciVita(dannoArma);
        }
    }
}
