/*
 * Quest entry that counts as complete while CharacterManager reports CityBlocked. Update polls the
 * flag every frame. Only when the flag changes does it swap the icons and ask QuestUIManager to
 * reorder, which puts complete entries after incomplete ones. UpdateQuestState sets the same state
 * on demand but does not reorder.
 */
using UnityEngine;

public class CityQuest : QuestBase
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
        bool shouldBeComplete = CharacterManager.Instance.CityBlocked;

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
        // Icons are toggled only when both are assigned; if either is missing, the state still
        // changes but nothing is shown.
        if (completeIcon != null && notCompleteIcon != null)
        {
            completeIcon.SetActive(questIsComplete);
            notCompleteIcon.SetActive(!questIsComplete);
        }
    }
    public override void UpdateQuestState()
    {
        questIsComplete = CharacterManager.Instance.CityBlocked;
        UpdateVisuals();
    }
}
