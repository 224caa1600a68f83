/*
 * Interaction that puts the character to sleep, allowed only while CityBlocked is true; setting
 * IsSleeping to true is what completes HomeQuest.
 */
using UnityEngine;

public class Sleep : MonoBehaviour, IInteractable
{
    void Start()
    {
        
    }

   
    public bool CanInteract()
    {
        return CharacterManager.Instance.CityBlocked;
    }

    public void Interact()
    {
        
        if (!CanInteract())
        {
            Debug.Log("Can't sleep right now! (City not blocked)");
            return;
        }
        // When clicked, character will sleep/end the game
        CharacterManager.Instance.IsSleepingSet(true);
        Debug.Log("Character is now sleeping.");
    }
}
