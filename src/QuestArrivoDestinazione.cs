/*
 * Quest data that adds the Transform of the arrival area.
 */
using UnityEngine;

public class QuestArrivoDestinazione : QuestStructure
{
    [SerializeField]
    private Transform areadiArrivo;

    public Transform AreadiArrivo { get { return areadiArrivo; } set { areadiArrivo = value; } }
}
