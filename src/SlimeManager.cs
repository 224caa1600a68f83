using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Slime manager
/// </summary>
public class SlimeManager : MonoBehaviour
{
    [SerializeField] public Slider healthSlider;
    private SaveController saveController;

    private ItemID _itemID;

    /// <summary>
    /// A plain field with no clamping. Hurt can push it below zero, and Update treats any value at
    /// or below zero as dead.
    /// </summary>
    public int Health = 5;

    // Shared pause flag
    public static bool IsGamePaused { get; set; }

    public SpriteRenderer mySpriteRenderer;
    private float chaseRange = 7f;
    private Transform target; // Reference to the player's transform
    public bool canChase; // True when slime can chase
    private int currentDamage = 1;
    /// <summary>
    /// One flag covers all bullets. While it is set, further bullet hits are ignored until a bullet
    /// leaves the trigger.
    /// </summary>
    private bool isInTrigger; //If player attacks multiple times
    public bool isDead = false; //Set to false, when health is less than 1

    [SerializeField] private bool _persistAcrossSaves = true;
        void Awake()
    {
        // With persistence off the slime gets no ItemID, is never registered, and Start skips the
        // stored health.
        if (_persistAcrossSaves)
        {
            _itemID = GetComponent<ItemID>();
            if (_itemID == null)
            {
                // A freshly added ItemID has no serialized id, so its getter generates one when
                // the registry reads it.
                _itemID = gameObject.AddComponent<ItemID>();
            }

            // Register in the central registry so the save system can find us
            SaveRegistry.RegisterItem(this);
        }
    }
    private void Start()
    {
        saveController = FindObjectOfType<SaveController>();
        // Find the GameObject named "Player"
        var playerObject = GameObject.Find("Player");

        if (playerObject != null)
        {
            target = playerObject.transform; // Get the player's transform
        }
        else
        {
            Debug.LogWarning("Player object not found in the scene.");
        }

        if (_persistAcrossSaves && _itemID != null)
        {
            int storedHealth = SaveRegistry.GetSlimeHealth(_itemID.ID);
            // GetSlimeHealth returns 0 for unknown ids, so both a stored 0 and a missing record
            // keep the default of 5.
            if (storedHealth > 0)
            {
                Health = storedHealth;
            }
            Debug.Log("Slime health is " + Health);
            UpdateHealthValue();
        }
    }
    private void Update()
    {
        // Health is a plain field, so the slider is refreshed every frame to follow direct writes.
        UpdateHealthValue();

        if (Health <= 0)
        {
            isDead = true;
        }

        ///Chasing will happpen when the player is within chase range
        if (target != null)
        {
            // A player 6.9 units away starts the chase, and 7 or more stops it. If the player was
            // never found, canChase keeps its last value.
            if (Vector2.Distance(transform.position, target.position) < chaseRange)
            {
                canChase = true; // Player detected within chase range
            }
            else
            {
                canChase = false; // Player outside chase range
            }
        }
    }

    /// <summary>
    /// Updates the slider value based on the enemy's health.
    /// </summary>
    public void UpdateHealthValue()
    {
        healthSlider.value = Health; //Assign slider number to Enemy health
    }

    // Apply damage to the slime
    public void Hurt(int amount)
    {
        Health -= amount;  //Takes damage based on amount of damage given
        SoundEffectManager.Play("Hurt");
    }
    
    // Allows other scripts to set the damage
    public void SetDamage(int damage)
    {
        currentDamage = damage;
    }

    // When slime collides with a trigger, take damage based on the amount of damage the player gives.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Bullet") && !IsGamePaused && !isInTrigger)
        {
            isInTrigger = true;//Prevent repeated hits until the bullet leaves
            Hurt(currentDamage);//Takes damage based on amount of damage given
            StartCoroutine(FlashTransparency()); //Slime flashes transparent when hit
        }
    }

    // When collision ends with trigger, set trigger to false
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Bullet"))
        {
            isInTrigger = false; //Back to default
        }
    }

    /// <summary>
    /// Coroutine that makes the slime flash transparent when hit.
    /// </summary>
    IEnumerator FlashTransparency()
    {
        if (mySpriteRenderer != null)
        {
            // Four toggles 0.1 seconds apart. A slime that starts opaque goes clear, opaque,
            // clear, opaque over 0.4 seconds.
            for (int i = 0; i < 4; i++)
            {
                // Toggle alpha: opaque ↔ transparent
                Color c = mySpriteRenderer.color;
                // Any alpha other than exactly 1 becomes 1 on the first toggle.
                c.a = (c.a == 1f) ? 0 : 1;
                mySpriteRenderer.color = c;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Static method to set game pause state directly, avoiding persistent references.
    /// </summary>
    public static void SetPause(bool pause)
    {
        // Static, so one flag pauses bullet hits for every slime at once.
        IsGamePaused = pause;
    }

    public void SetSavedState(int health)
    {
        // The slider catches up on the next Update.
        Health = health;
    }

    void OnDestroy()
    {
        if (_persistAcrossSaves)
        {
            // Needs the ItemID still attached, because its ID is the registry key.
            SaveRegistry.UnregisterItem(this);
        }
    }
}
