using UnityEngine;

public class QuestManager : MonoBehaviour
{

    private QuestInCorso Questcorso;
    public bool[] listaQuest;
    public short i;
    public GameObject[] dettagliQuest;
    public string[] nomeQuest;
    public bool inQuest;

    // Use this for initialization
    void Start ()
    {
        Questcorso = GetComponent<QuestInCorso>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (inQuest && listaQuest[i] == false)
        {

            Debug.Log(nomeQuest[i]);

        }
        else
        {
            inQuest = false;
        }
	}

    /// <summary>
    /// Imposta la quest in corso e attiva quella GameObject per il codice di "ImpostaQuestInCorso"
    /// </summary>
    /// <param name="indice"></param>
    public void SettaQuestInCorso(short indice)
    {
        inQuest = true;
        Questcorso.ImpostaQuestInCorso(indice, dettagliQuest[indice]);
        i = indice;
    }

    /// <summary>
    /// Prende l'indice dell'array e imposta lo stato a true, ovvero terminata. 
    /// </summary>
    /// <param name="indice"></param>
    public void TerminaQuest(short indice)
    {
        listaQuest[indice] = true;
        inQuest = false;
    }
}
