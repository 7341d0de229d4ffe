/*
 * Abstract base shared by Nemico and Pedone, holding speed, defence and a life value that can
 * never go below zero, plus a movement method that only logs.
 */
using UnityEngine;

public abstract class BaseUmano : MonoBehaviour    // classe base per tutti gli npc e il player
{
    public float velocità;

    private int vita;

    private int esperienza;

    public int difesa;

    public int Vita      //metodo pubblico di accesso per significare con esso il reale comportamento di vita
    {
        get
        {
            return vita;
        }

        set
        {
            // Negative values are stored as 0, so setting Vita to -5 leaves it at 0.
            if (value < 0)  //metodi di logica di valori
            {
                vita = 0;
            }

            else
            {
                vita = value;
            }
        }
    }

    protected void Movimento()
    {
        Debug.Log("Io cammino in quella direzione!");
    }
}
