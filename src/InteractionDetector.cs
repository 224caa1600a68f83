using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class InteractionDetector : MonoBehaviour
{
    // This exists to allow IInteractable objects to play dialogue.
    private readonly List<IInteractable> _interactablesInRange = new();

    public void OnInteract(InputAction.CallbackContext context)
    {
        // Ignores the started and canceled phases, so one press acts once.
        if (!context.performed) return;

        // if a dialogue is active, if hit again, should do one of the following:
        // 1. if text is animating, skip to the end of the text.
        // 2. if the player has finished reading, then it will close it out.
        if (DialogueController.Instance.IsDialogueActive())
        {
            // Prefer TextController when present (sign flow), else use DialogueController (NPC flow).
            if (TextController.Instance != null && TextController.Instance.HasActiveDialogue())
                TextController.Instance.OnInteract();
            else
                DialogueController.Instance.OnInteract();
            // Returning here means a press during dialogue only advances or closes text and never
            // starts a new interaction.
            return;
        }

        // The first in-range object that can interact wins, checked in the order the objects
        // entered range.
        foreach (var interactable in _interactablesInRange)
        {
            if (interactable != null && interactable.CanInteract())
            {
                interactable.Interact();
                return;
            }
        }
    }



    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.TryGetComponent(out IInteractable interactable)) return;
        // Guards against duplicates when an object has several colliders or enters twice.
        if (!_interactablesInRange.Contains(interactable))
        {
            _interactablesInRange.Add(interactable);
        }
    }



    private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.TryGetComponent(out IInteractable interactable)) return;
        // Remove drops one entry, which is enough because Add never stores duplicates.
        _interactablesInRange.Remove(interactable);
    }






    /// <summary>
    /// Unity's == null is true for destroyed objects. Iterating backwards keeps the remaining
    /// indices valid after RemoveAt.
    /// </summary>
    private void Update()
    {
        // Remove destroyed hints — must use for loop to remove bu index
        for (int i = _interactablesInRange.Count - 1; i >= 0; i--)
            if (_interactablesInRange[i] == null || (_interactablesInRange[i] is Object unityObject && unityObject == null))
                _interactablesInRange.RemoveAt(i);
    }
}
