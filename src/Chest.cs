using UnityEngine;

/// <summary>
/// Chest that opens once; its ID comes from scene name and position.
/// </summary>
public class Chest : MonoBehaviour, IInteractable
{
    public Sprite openedSprite; // Sprite para el cofre abierto
    public bool IsOpened { get; private set; }
    public string ChestID { get; private set; } // ID único

    private void Start()
    {
        // Asignar un ID único basado en nombre y posición
        if (ChestID == null)
        {
            // Only assigned when null, so an ID set before Start is kept.
            ChestID = GlobalHelper.IDGenerator(gameObject);
        }
    }

    public bool CanInteract()
    {
        return !IsOpened;
    }

    public void Interact()
    {
        if (!CanInteract()) return;
        OpenChest();
    }

    private void OpenChest()
    {
        SetOpened(true);
        Debug.Log("Chest Opened!");
    }

    /// <summary>
    /// Also used to restore a saved state; passing false clears the flag but does not swap the
    /// sprite back.
    /// </summary>
    public void SetOpened(bool opened)
    {
        IsOpened = opened;

        if (IsOpened)
        {
            SoundEffectManager.Play("Chest");
            // Cambiar el sprite del SpriteRenderer
            GetComponent<SpriteRenderer>().sprite = openedSprite;
        }
    }
}
