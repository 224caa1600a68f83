/*
 * Coin pickup that adds ScoreAmount through ScoreManager when interacted with, then destroys
 * itself and shows a pickup popup. While _persistAcrossSaves is set, it stays registered with
 * SaveRegistry until destroyed. SetCollectedState hides or shows the coin by deactivating it
 * instead of destroying it.
 */
using UnityEngine;

public class ScoreItemsManager : MonoBehaviour, IInteractable
{
    [Header("Save Settings")]
    [SerializeField] private bool _persistAcrossSaves = true;

    private ItemID _itemID; // Almacena el ID

    [Header("Settings")]
    [SerializeField] private int ScoreAmount = 10;
    public string Name;
    public bool IsCollected = false;
    private ScoreManager scoreManager;

    void Awake()
    {
        _itemID = GetComponent<ItemID>(); // Obtiene el ID del GameObject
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
        scoreManager = FindObjectOfType<ScoreManager>();
    }

    public bool CanInteract()
    {
        // Interaction is refused once the coin is collected and also while TextController reports
        // active dialogue.
        return !IsCollected && !TextController.Instance.IsDialogueActive();
    }

    public void Interact()
    {
        TakeCoins();
        PickUp();
    }

    void TakeCoins()
    {
        scoreManager.GetCoin(ScoreAmount);
        IsCollected = true;
        // Destroy takes effect at frame end, so PickUp afterwards can still read the sprite.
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
    public void SetCollectedState(bool collected)
    {
        IsCollected = collected;
        gameObject.SetActive(!collected);
    }
}
