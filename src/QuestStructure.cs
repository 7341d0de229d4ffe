/*
 * Base component for quest data: ids, two reward values, a timer, a description and a finishing
 * quest id. Each is a serialized field with a plain get-set property. QuestInCorso reads the
 * description and rewards through the derived quest types.
 */
using UnityEngine;

public class QuestStructure : MonoBehaviour
{
    [SerializeField]
    private short idQuest;
    [SerializeField]
    private short idQuester;
    [SerializeField]
    private int ricompensaSoldi;
    [SerializeField]
    private int ricompensaExp;
    [SerializeField]
    private float timer;
    [SerializeField]
    private string descrizione;
    [SerializeField]
    private short idQuestFinish;

    public short IdQuest { get { return idQuest; } set { idQuest = value; } }

    public short IdQuester { get {return idQuester; } set { idQuester = value; } }

    public int RicompensaSoldi { get { return ricompensaSoldi; } set { ricompensaSoldi = value; } }

    public int RicompensaExp { get { return ricompensaExp; } set { ricompensaExp = value; } }

    public float Timer { get { return timer; } set { timer = value; } }

    public string Descrizione { get { return descrizione; } set { descrizione = value; } }

    public short IdQuestFinish { get { return idQuestFinish; } set { idQuestFinish = value; } }

    public void Start()
    {
		
    }
}
