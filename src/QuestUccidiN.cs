/*
 * Kill-quest data: a target id and a count, which QuestInCorso copies into idUccidere and
 * quantità.
 */
using UnityEngine;

public class QuestUccidiN : QuestStructure {

    [SerializeField]
    private short idBersagli;
    [SerializeField]
    private short quantitàDaUccidere;

    public short IdBersagli { get { return idBersagli; } set { idBersagli = value; } }

    public short QuantitàDaUccidere { get { return quantitàDaUccidere; } set { quantitàDaUccidere = value; } }
    
}
