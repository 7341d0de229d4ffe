/*
 * Collects pickups into a list of Oggetto entries capped at 20. When a collider tagged oggetto
 * enters the trigger, OnTriggerEnter passes its InfoOggetto to AggiungiOggetto, which copies the
 * three values into a new Oggetto. The scene object is then destroyed, unless the list is already
 * full. Pressing F logs the first entry's name. Oggetto stores its id, nome and descrizione at
 * construction and exposes them only through getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventario : MonoBehaviour
{
    private List<Oggetto> inventario = new List<Oggetto>();
    private int birreTotali;
    private int liquistickTotali;
    /// <summary>
    /// Capacity that OnTriggerEnter checks before each pickup, exposed read-only as MaxLunghezza.
    /// </summary>
    private const int maxLunghezza = 20;

    public int BirreTotali { get { return birreTotali; } set { birreTotali = value; } }
    public int LiquistickTotali { get { return liquistickTotali; } set { liquistickTotali = value; } }
    public static int MaxLunghezza { get { return maxLunghezza; } }
	
	// Update is called once per frame
	void Update ()
    {
        // The Count test keeps inventario[0] from being read on an empty list.
        if (Input.GetKeyDown(KeyCode.F) && inventario.Count > 0)
        {
            Debug.Log(inventario[0].get_Nome());
        } 
	}

    public void AggiungiOggetto(InfoOggetto oggettoNuovo)
    {
        Oggetto temp = new Oggetto(oggettoNuovo.id, oggettoNuovo.nome, oggettoNuovo.descrizione);
        inventario.Add(temp);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "oggetto")
        {
            // A full list leaves the touched object in the scene and adds nothing.
            if (inventario.Count == MaxLunghezza)
            {
                Debug.Log("Inventario pieno!");
            }
            else
            {
                // The values are copied before Destroy runs, so the new Oggetto keeps them after
                // the scene object is gone.
                AggiungiOggetto(other.GetComponent<InfoOggetto>());
                Destroy(other.gameObject);
            }
        }
    }
}

public class Oggetto
{
    private short id;
    private string nome;
    private string descrizione;

    public Oggetto()
    {
        nome = "Nullo";
        id = 0;
        descrizione = "Oggetto di Debug. Se viene spawnato nel gioco definitivo è un bug.";
    }
    public Oggetto(short ID, string name, string description)
    {
        nome = name;
        id = ID;
        descrizione = description;
    }

    public string get_Nome()
    {
        return nome;
    }

    public string get_Descrizione()
    {
        return descrizione;
    }

    public short get_ID()
    {
        return id;
    }
}
