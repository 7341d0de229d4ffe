/*
 * Pickup data that Inventario copies into an Oggetto on collection.
 */
using UnityEngine;

public class InfoOggetto : MonoBehaviour
{
    public short id;
    public string nome;
    public string descrizione;
	
}
