/*
 * Collectible pin whose found state lives in StateOfPinMenu.Instance rather than on the pin
 * itself. Because of that, the pin deactivates itself at Start if the pin was already found, and
 * it refuses interaction afterwards.
 */
using UnityEngine;

public class Pin : MonoBehaviour,IInteractable
{
    public string Name;

    // Start is called before the first frame update
    void Start()
    {
        if (StateOfPinMenu.Instance.PinIsFound)
        {
            gameObject.SetActive(false); 
        }
    }

    public bool CanInteract()
    {
        return !StateOfPinMenu.Instance.PinIsFound;
    }

    public void Interact()
    {
        if (!CanInteract()) return;

        PickUpPin();
        // PickUp runs after the object has been deactivated. GetComponent still works on inactive
        // objects, so the popup still gets the sprite.
        PickUp();
    }

    void PickUpPin()
    {
        StateOfPinMenu.Instance.SetPinFound(true);
        StateOfPinMenu.Instance.ShowOrHide();
        Debug.Log("Pin Found!");
        gameObject.SetActive(false);
    }

    public virtual void PickUp()
    {
        var icon = GetComponent<SpriteRenderer>().sprite;
        if (ItemPickUpUIController.Instance != null)
        {
            ItemPickUpUIController.Instance.ShowItemPickup(Name, icon);
        }
    }

}
