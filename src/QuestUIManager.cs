using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders quest UI entries so incomplete quests come first and complete ones last.
/// </summary>
public class QuestUIManager : MonoBehaviour
{
    public static QuestUIManager Instance;

    [SerializeField] private Transform questsContainer; // Parent object holding quest UI items
    private List<QuestBase> allQuests = new List<QuestBase>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The same quest added twice is kept only once.
    /// </summary>
    public void RegisterQuest(QuestBase quest)
    {
        if (!allQuests.Contains(quest))
        {
            allQuests.Add(quest);
            UpdateQuestOrder();
        }
    }

    public void UpdateQuestOrder()
    {
        // Sort quests: complete ones go to bottom
        allQuests.Sort((QuestBase a, QuestBase b) =>
        {
            // false sorts before true. List.Sort is not stable, so quests with the same state may
            // swap places.
            return a.questIsComplete.CompareTo(b.questIsComplete);
        });

        // Update hierarchy
        foreach (var quest in allQuests)
        {
            // Moving each quest to the end in list order rebuilds the sibling order. This works
            // only when all quests share one parent.
            quest.transform.SetAsLastSibling(); // Assuming all quests are children of same object
        }
    }
}
