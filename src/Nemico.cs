/*
 * Declares IKillable with a single Morte method, and Nemico, which implements it.
 */
using UnityEngine;

public interface IKillable
{
    void Morte();
}

public class Nemico : BaseUmano, IKillable       // classe base per tutti gli nemici
{
    public int attacco;
    
    public void Morte()                 //metodi allEnemy di morte e di attacco, da interfacciactr iKillable e classe da implementare
    {
        Debug.Log("Brutto bastardooo");
    }

    /// <summary>
    /// Morte, which only logs, runs when a Player-tagged collider enters; Movimento runs for every
    /// collider that enters.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")      // handling all'entrata(su collider) di un nemico nel collider di più quello del player
        {
            Morte();                                // muore! :D
        }

        Movimento();
    }
}
