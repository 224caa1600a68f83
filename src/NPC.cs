/*
 * Interactable that starts its NPC's dialogue, or advances the one already open, through
 * DialogueController, and does nothing without data or while the game is paused. CanInteract is
 * false while any dialogue or text box holds the shared flag.
 */
using UnityEngine;

public class NPC : MonoBehaviour, IInteractable
{
    public NPCDialogue dialogueData;

    public void Interact()
    {
        if (dialogueData == null || CharacterManager.IsGamePaused)
        {
            return;
        }

        if (DialogueController.Instance.IsDialogueActive())
        {
            DialogueController.Instance.OnInteract(); // Skip to next line
        }
        else
        {
            DialogueController.Instance.StartDialogue(dialogueData);
        }
    }

    public bool CanInteract()
    {
        return !DialogueController.Instance.IsDialogueActive();
    }

}
