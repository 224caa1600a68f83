/*
 * Contract for objects offering an action via Interact, with CanInteract reporting availability.
 */
using UnityEngine;
public interface IInteractable
{
    void Interact();
    bool CanInteract();
}
