/*
 * Hands the player a quest from this pedestrian's own list when the player enters its trigger. The
 * quest is given only if QuestManager reports no quest in progress. It needs a scene object named
 * QuestManager. Once every listed quest is marked true in the manager's listaQuest, terminate is
 * set and the pedestrian stops offering quests.
 */
using UnityEngine;

public class Pedone : BaseUmano
{
    QuestManager questMNGR;

    public short[] listaQuestpersonali;

    // Numero di quest associabili
    short i;
    short indice;
    bool trovato;
    //Quando ho fatto tutte le quest fa una cosa(perGrade) o non interagisce mai più
    bool terminate;

    // Start is called before the first frame update
    void Start()
    {
        questMNGR = GameObject.Find("QuestManager").GetComponent<QuestManager>();  
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!questMNGR.inQuest &&  !terminate)
            {
                ImpostaQuest();
            }

            // Checked after ImpostaQuest, so the message already shows on the same entry that used
            // up the list.
            if(terminate)
            {
                Debug.Log("Non ho altre quest da assegnarti! Ottimo!");
            }
         
        }
    }

    void ImpostaQuest()
    {
        i = 0;
        indice = 0;

        trovato = false;

        // Scans in list order and stops at the first quest not yet marked; with list {2, 5},
        // listaQuest[2] true and listaQuest[5] false, quest 5 is started.
        while(i < listaQuestpersonali.Length && !trovato)
        {
            indice = listaQuestpersonali[i];

            if(!questMNGR.listaQuest[indice])
            {
                questMNGR.SettaQuestInCorso(indice);
                trovato = true;
            }
            else
            {
                i++; //Incremento i(guardo nuova quest)
            }
        }

        // i reaches Length only when no quest was found, which is also the case for an empty list.
        if(i == listaQuestpersonali.Length)
        {
            terminate = true;
        }
    }
}
