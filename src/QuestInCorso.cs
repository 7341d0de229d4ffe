/*
 * Keeps the quest the player is currently on. ImpostaQuestInCorso copies the description, rewards
 * and kill parameters from the quest components on the given object. For an arrival quest it also
 * shows areaDestinazione and moves it to the target. SegnalaFineQuest sends TerminaQuest with the
 * current index, then clears every field and hides the area.
 */
using UnityEngine;

public class QuestInCorso : MonoBehaviour
{
    private QuestParlaATizio questParlaATizio;
    private QuestUccidiN questUccidiN;
    private QuestArrivoDestinazione questArrivoDestinazione;

    [SerializeField]
    private short questInProgress;
    [SerializeField]
    private string descrizioneQuest;
    [SerializeField]
    private int ricompensaSoldi;
    [SerializeField]
    private int ricompensaExp;

    //parametri quest uccidi tot
    [SerializeField]
    private short quantità;
    [SerializeField]
    private short idUccidere;


    public GameObject contenitoreQuestInfo;
    public GameObject areaDestinazione;

    public short QuestInProgress { get { return questInProgress; } set { questInProgress = value; } }

    public string DescrizioneQuest { get { return descrizioneQuest; } set { descrizioneQuest = value; } }

    public int RicompensaSoldi { get { return ricompensaSoldi; } set { ricompensaSoldi = value; } }

    public int RicompensaExp { get { return ricompensaExp; } set { ricompensaExp = value; } }

    public short Quantità { get { return quantità; } set { quantità = value; } }

    public short IdUccidere { get { return idUccidere; } set { idUccidere = value; } }


    /// <summary>
    /// The three component checks run independently, so an object carrying several quest types ends
    /// with the last match's values. The arrival branch leaves quantità and idUccidere as they
    /// were.
    /// </summary>
    public void ImpostaQuestInCorso(short indice, GameObject  confronto) /* aggiunta la quest in corso */
    {
        questInProgress = indice;
        contenitoreQuestInfo = confronto;
        
       if(confronto.GetComponent<QuestUccidiN>() != null)

        {
            questUccidiN = confronto.GetComponent<QuestUccidiN>();
            descrizioneQuest = questUccidiN.Descrizione;
            ricompensaExp = questUccidiN.RicompensaExp;
            ricompensaSoldi = questUccidiN.RicompensaSoldi;
            quantità = questUccidiN.QuantitàDaUccidere;
            idUccidere = questUccidiN.IdBersagli;
        }

       if(confronto.GetComponent<QuestParlaATizio>() != null)
        {
            questParlaATizio = confronto.GetComponent<QuestParlaATizio>();
            descrizioneQuest = questParlaATizio.Descrizione;
            ricompensaExp = questParlaATizio.RicompensaExp;
            ricompensaSoldi = questParlaATizio.RicompensaSoldi;
            quantità = 0;
            idUccidere = 0;
        }

       if (confronto.GetComponent<QuestArrivoDestinazione>() != null)
        {

            // areaDestinazione comes from the Inspector and is shown before its position is set.
            areaDestinazione.gameObject.SetActive(true);
            questArrivoDestinazione = confronto.GetComponent<QuestArrivoDestinazione>();
            descrizioneQuest = questArrivoDestinazione.Descrizione;
            ricompensaExp = questArrivoDestinazione.RicompensaExp;
            ricompensaSoldi = questArrivoDestinazione.RicompensaSoldi;
            areaDestinazione.transform.position = questArrivoDestinazione.AreadiArrivo.transform.position;
        }

    }

    private void ResettaQuestInCorso()
    {
        questInProgress = 0;
        questParlaATizio = null;
        questUccidiN = null;
        questArrivoDestinazione = null;
        descrizioneQuest = null;
        RicompensaExp = 0;
        RicompensaSoldi = 0;
        quantità = 0;
        idUccidere = 0;
        // This runs on every reset, even when no arrival quest was set, so areaDestinazione must
        // be assigned in all cases.
        areaDestinazione.gameObject.SetActive(false);
        contenitoreQuestInfo = null;
    }

    private void SegnalaFineQuest()
    {
        // SendMessage reaches only components on this GameObject. It runs before the reset, so the
        // receiver gets the finished index rather than 0.
        SendMessage("TerminaQuest", questInProgress);
        ResettaQuestInCorso();
    }
}
