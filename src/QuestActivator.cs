/*
 * Shows the HomeQuest entry once CityBlocked is true, because an inactive HomeQuest cannot show
 * itself.
 */
using UnityEngine;

public class QuestActivator : MonoBehaviour
{
    [SerializeField] private HomeQuest homeQuest;

    private void Update()
    {
        if (CharacterManager.Instance.CityBlocked && !homeQuest.gameObject.activeSelf)
        {
            homeQuest.gameObject.SetActive(true);
        }
    }
}
