using UnityEngine;

public class QuestInCorso : MonoBehaviour
{
    private QuestParlaATizio type1;
    private QuestUccidiN type2;
    private QuestArrivoDestinazione type3;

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


    public void ImpostaQuestInCorso(short a, GameObject  confronto) /* aggiunta la quest in corso */
    {
        questInProgress = a;
        contenitoreQuestInfo = confronto;
        
       if(confronto.GetComponent<QuestUccidiN>() != null)

        {
            type2 = confronto.GetComponent<QuestUccidiN>();
            descrizioneQuest = type2.Descrizione;
            ricompensaExp = type2.RicompensaExp;
            ricompensaSoldi = type2.RicompensaSoldi;
            quantità = type2.QuantitàDaUccidere;
            idUccidere = type2.IdBersagli;
        }

       if(confronto.GetComponent<QuestParlaATizio>() != null)
        {
            type1 = confronto.GetComponent<QuestParlaATizio>();
            descrizioneQuest = type1.Descrizione;
            ricompensaExp = type1.RicompensaExp;
            ricompensaSoldi = type1.RicompensaSoldi;
            quantità = 0;
            idUccidere = 0;
        }

       if (confronto.GetComponent<QuestArrivoDestinazione>() != null)
        {

            areaDestinazione.gameObject.SetActive(true);
            type3 = confronto.GetComponent<QuestArrivoDestinazione>();
            descrizioneQuest = type3.Descrizione;
            ricompensaExp = type3.RicompensaExp;
            ricompensaSoldi = type3.RicompensaSoldi;
            areaDestinazione.transform.position = type3.AreadiArrivo.transform.position;
        }

    }

    private void ResettaQuestInCorso()
    {
        questInProgress = 0;
        type1 = null;
        type2 = null;
        type3 = null;
        descrizioneQuest = null;
        RicompensaExp = 0;
        RicompensaSoldi = 0;
        quantità = 0;
        idUccidere = 0;
        areaDestinazione.gameObject.SetActive(false);
        contenitoreQuestInfo = null;
    }

    private void SegnalaFineQuest()
    {
        SendMessage("TerminaQuest", questInProgress);
        ResettaQuestInCorso();
    }
}
