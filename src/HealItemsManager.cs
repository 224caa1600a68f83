/*
 * Food pickup that heals the player when interacted with, or starts or advances its dialogue when
 * health is already 10 or more. While _persistAcrossSaves is set, it is registered with
 * SaveRegistry from Awake until OnDestroy. After eating, it shows a pickup popup that uses its own
 * sprite.
 */
using UnityEngine;


public class HealItemsManager : MonoBehaviour, IInteractable
{
    [Header("Save Settings")]
    [SerializeField] private bool _persistAcrossSaves = true;

    private ItemID _itemID; // Almacena el ID

    [Header("Settings")]
    [SerializeField] private int HealAmount = 1;
    public string Name;
    public bool IsEaten = false;
    private HealthManager healthManager;
    public NPCDialogue dialogueData;


    void Awake()
    {
        _itemID = GetComponent<ItemID>(); // Obtiene el ID del GameObject
        healthManager = FindObjectOfType<HealthManager>();

        // Registrarse en el sistema de guardado
        if (_persistAcrossSaves)
        {
            SaveRegistry.RegisterItem(this);
        }
    }

    void OnDestroy()
    {
        // Desregistrarse al ser destruido
        if (_persistAcrossSaves)
        {
            SaveRegistry.UnregisterItem(this);
        }
    }


    private void Start()
    {
        healthManager = FindObjectOfType<HealthManager>();
    }

    public bool CanInteract()
    {
        return !IsEaten || !DialogueController.Instance.IsDialogueActive();
    }

    public void Interact()
    {

        // 10 acts as full health here: at 10 or above the food is kept and dialogue runs instead,
        // while at 9 the item heals by HealAmount and disappears.
        if (healthManager.Health >= 10) // Maximum health
        {
            if (dialogueData == null || CharacterManager.IsGamePaused)
            {
                return;
            }
            if (DialogueController.Instance.IsDialogueActive())
            {
                DialogueController.Instance.OnInteract();
            }
            else
            {
                DialogueController.Instance.StartDialogue(dialogueData);
            }
        }
        else
        {
            EatFood();
            PickUp();
        }
    }

    void EatFood()
    {
        healthManager.Heal(HealAmount);
        IsEaten = true;
        // Destroy takes effect at the end of the frame, so the PickUp call right after this still
        // reads this object's SpriteRenderer.
        Destroy(gameObject);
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
