/*
 * Counterpart of NPC for TextDialogue assets: it starts or advances text through TextController,
 * and skips when there is no data or the game is paused.
 */
using UnityEngine;

public class Text : MonoBehaviour, IInteractable
{
    public TextDialogue dialogueData;

    public void Interact()
    {
        if (dialogueData == null || CharacterManager.IsGamePaused)
        {
            return;
        }

        if (TextController.Instance.IsDialogueActive())
        {
            TextController.Instance.OnInteract(); // Skip to next line
        }
        else
        {
            TextController.Instance.StartDialogue(dialogueData);
        }
    }

    public bool CanInteract()
    {
        return !TextController.Instance.IsDialogueActive();
    }

}
