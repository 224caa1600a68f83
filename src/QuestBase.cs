/*
 * Abstract quest whose completion flag only subclasses set; UpdateQuestState recomputes it.
 */
using UnityEngine;

public abstract class QuestBase : MonoBehaviour
{
    public bool questIsComplete { get; protected set; }

    public abstract void UpdateQuestState();
}
