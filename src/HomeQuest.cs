/*
 * Quest entry that is shown only while CityBlocked is true and counts as complete once the
 * character is sleeping. Start hides it when startHidden is set and registers it, then
 * CheckVisibility shows it again if the city is already blocked. While it is inactive its Update
 * does not run, so showing it later depends on outside code such as QuestActivator. OnEnable then
 * refreshes its completion and reorders the list.
 */
using UnityEngine;

public class HomeQuest : QuestBase
{
    [SerializeField] private GameObject notCompleteIcon;
    [SerializeField] private GameObject completeIcon;

    [SerializeField] private bool startHidden = true;

    private void Start()
    {
        if (startHidden)
        {
            gameObject.SetActive(false);
        }

        QuestUIManager.Instance?.RegisterQuest(this);
        UpdateVisuals(); // show correct icon at start

        CheckVisibility();
    }

    private void Update()
    {
        UpdateView();

        CheckVisibility();
    }

    private void OnEnable()
    {
        // Returns early when CharacterManager has no instance yet, so enabling cannot read a
        // missing manager.
        if (CharacterManager.Instance == null)
        {
            return;
        }

        UpdateView();
        QuestUIManager.Instance?.UpdateQuestOrder();
    }
    private void CheckVisibility()
    {
        // Also hides the entry again if CityBlocked turns false while it is active, even when
        // startHidden is off.
        bool shouldBeVisible = CharacterManager.Instance.CityBlocked;

        if (gameObject.activeSelf != shouldBeVisible)
        {
            gameObject.SetActive(shouldBeVisible);

            if (shouldBeVisible)
            {
                // Move it to bottom when becoming active
                QuestUIManager.Instance?.UpdateQuestOrder();
            }
        }
    }
    private void UpdateView()
    {
        if (CharacterManager.Instance == null)
        {
            return;
        }

        bool shouldBeComplete = CharacterManager.Instance.IsSleeping;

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
        if (completeIcon != null && notCompleteIcon != null)
        {
            completeIcon.SetActive(questIsComplete);
            notCompleteIcon.SetActive(!questIsComplete);
        }
    }
    public override void UpdateQuestState()
    {
        questIsComplete = CharacterManager.Instance.IsSleeping;
        UpdateVisuals();
    }
}
