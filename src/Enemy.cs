/*
 * Stores an enemy's health and defense, and lowers health on a damage call only when the damage
 * reaches the defense.
 */
using UnityEngine;

public class Enemy: MonoBehaviour
{
    public int health;
    public int defense;

	// Use this for initialization
	void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
        
	}

    void ApplyDamage(int damage)
    {

        if (defense <= damage)
        {
            // Integer Random.Range excludes its top value, so damage 10 against defense 4 removes
            // 7 to 10 health.
            health = health - (damage - UnityEngine.Random.Range(0, defense));
            
            Debug.Log(health);
        }
        else
        {
            Debug.Log("Non riesci a far breccia nella difesa nemica");
        }
    }
}
