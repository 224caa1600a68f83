/*
 * Quest entry that is complete while the score is at least 1000. For example, 999 is incomplete
 * and 1000 is complete, and dropping back below 1000 makes it incomplete again. Update reorders
 * the list only when that state flips. UpdateQuestState recomputes the state without reordering.
 */
using UnityEngine;

public class CoinSideQuest : QuestBase
{
    [SerializeField] private GameObject notCompleteIcon;
    [SerializeField] private GameObject completeIcon;

    private void Start()
    {
        QuestUIManager.Instance?.RegisterQuest(this);
        UpdateVisuals(); // show correct icon at start
    }

    private void Update()
    {
        UpdateView();
    }

    private void UpdateView()
    {
        bool shouldBeComplete = ScoreManager.Instance.Score >= 1000;

        if (questIsComplete != shouldBeComplete)
        {
            questIsComplete = shouldBeComplete;
            UpdateVisuals();

            // Move to bottom if complete
            QuestUIManager.Instance?.UpdateQuestOrder();
        }
    }

    private void UpdateVisuals()
    {
        // Icons are toggled only when both are assigned.
        if (completeIcon != null && notCompleteIcon != null)
        {
            completeIcon.SetActive(questIsComplete);
            notCompleteIcon.SetActive(!questIsComplete);
        }
    }
    public override void UpdateQuestState()
    {
        questIsComplete = ScoreManager.Instance.Score >= 1000;
        UpdateVisuals();
    }
}
