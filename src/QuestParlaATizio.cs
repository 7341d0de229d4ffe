/*
 * Quest type with no data beyond the shared QuestStructure fields.
 */
using UnityEngine;

public class QuestParlaATizio : QuestStructure
{
}
