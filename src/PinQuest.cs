/*
 * Quest entry that is complete while StateOfPinMenu reports PinIsFound. Update polls the flag
 * every frame, and only when it changes does it swap icons and ask QuestUIManager to move complete
 * entries below incomplete ones. UpdateQuestState sets the state without reordering.
 */
using UnityEngine;

public class PinQuest : QuestBase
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
        bool shouldBeComplete = StateOfPinMenu.Instance.PinIsFound;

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
        questIsComplete = StateOfPinMenu.Instance.PinIsFound;
        UpdateVisuals();
    }
}
