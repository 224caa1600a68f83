/*
 * Handles player damage and a few world flags, and survives scene loads as a single static
 * Instance. Contact with an Enemy or Hazards trigger costs currentDamage once through
 * HealthManager, flashes the sprite, and starts a coroutine that takes one more point each second
 * while the player stays inside; leaving stops it. Defending or the static pause flag blocks the
 * first hit, and defending also blocks each repeat. Mana requests go to ManaManager, and loading
 * the City scene sets the city-blocked flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterManager : MonoBehaviour
{
    //health player code
    public bool _cityBlocked;
    public bool _isSleeping;
    [SerializeField] private HealthManager healthManager;
    [SerializeField] private ScoreManager scoreManager;
    /// <summary>
    /// Damage for the first hit on entering a trigger; SetDamage changes it, while repeated ticks
    /// always take 1.
    /// </summary>
    private int currentDamage = 1;
    [SerializeField] public ManaManager manaManager;
    /// <summary>
    /// Set on entering a damaging trigger and cleared on exit; it blocks a second entry hit and
    /// keeps the repeat loop running.
    /// </summary>
    private bool isInTrigger; // State to ensure we are inside the trigger
    public bool isDefending;
    public SpriteRenderer mySpriteRenderer;
    public static CharacterManager Instance { get; private set; }
    public bool CityBlocked => _cityBlocked; 
    public bool IsSleeping => _isSleeping;

    private Coroutine lifeCoroutine; // Keep a reference to the coroutine

    public int Health { get; private set; }
    public int Score { get; private set; }
    public int Mana { get; private set; }
    public static bool IsGamePaused { get; set; } = false; // Make it a static variable accessible by all scripts

    public bool isDead = false; // Store the player's state

    /// <summary>
    /// Health, Mana and Score are set only here, so they are snapshots from Start; GetCurrentHealth
    /// reads HealthManager for the live value.
    /// </summary>
    private void Start()
    {
        Health = healthManager.Health;
        Mana = manaManager.Mana;
        Score = scoreManager.Score;
    }

    void Awake()
    {
        // A duplicate destroys itself so the first one persists; Awake still subscribes the
        // duplicate to sceneLoaded, and its OnDestroy removes that again.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void SetDamage(int damage)
    {
        currentDamage = damage;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isDefending && !IsGamePaused)
        {
            if (collision.CompareTag("Enemy") || collision.CompareTag("Hazards"))
            {
                // isInTrigger makes overlapping hazards count as one contact: a second trigger
                // entered while inside deals no extra hit.
                if (!isInTrigger && GetCurrentHealth() > 0)
                {
                    isInTrigger = true;
                    healthManager.Hurt(currentDamage);
                    SoundEffectManager.Play("Hurt");
                    StartCoroutine(FlashTransparency());
                    // Only one repeat loop runs at a time.
                    if (lifeCoroutine == null)
                    {
                        lifeCoroutine = StartCoroutine(RepeatedLifeReduction());
                    }
                }
            }
        }
    }


    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Hazards"))
        {
            if (isInTrigger)
            {
                isInTrigger = false;
                if (lifeCoroutine != null) // Stop repeated life reduction if player exits
                {
                    StopCoroutine(lifeCoroutine);
                    lifeCoroutine = null;
                }
            }
        }
    }

    private IEnumerator FlashTransparency()
    {
        if (mySpriteRenderer != null)
        {
            for (int i = 0; i < 4; i++)
            {
                Color color = mySpriteRenderer.color;
                // Starting from alpha 1, the four steps give 0, 1, 0, 1, so the sprite ends opaque
                // after 0.4 s; any alpha other than 1 flips to 1.
                color.a = (color.a == 1f) ? 0 : 1;
                mySpriteRenderer.color = color;

                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    private IEnumerator RepeatedLifeReduction()
    {
        // The wait comes first, so the first repeat lands one second after the entry hit. The
        // conditions are checked again because the player may have left, started defending or died
        // during the wait.
        while (isInTrigger && GetCurrentHealth() > 0)
        {
            yield return new WaitForSeconds(1f);
            if (isInTrigger && !isDefending && GetCurrentHealth() > 0)
            {
                SoundEffectManager.Play("Hurt");
                healthManager.Hurt(1);
                StartCoroutine(FlashTransparency());
            }
        }
        // Clearing the reference lets a later contact start a new loop.
        lifeCoroutine = null; // Reset coroutine reference when done
    }

    /// <summary>
    /// Takes mana without checking the amount; ManaManager clamps the result at 0.
    /// </summary>
    public void UseMana(int value)
    {
        manaManager.TakeMana(value); // Call the TakeMana method from ManaManager
    }

    // Function to check and use mana
    public bool TryUseMana(int amount)
    {
        // When short, it returns false and leaves mana unchanged; for example, 3 mana with amount
        // 5 returns false.
        if (manaManager.Mana >= amount)
        {
            manaManager.TakeMana(amount); // Use the defined TakeMana method
            return true;
        }
        else
        {
            return false; // Not enough mana
        }
    }

    /// <summary>
    /// Static so any script can set it; the trigger damage here and the NPC and Text interactions
    /// check it.
    /// </summary>
    public static void SetPause(bool pause)
    {
        IsGamePaused = pause;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void CityEntranceBlocked(bool blocked)
    {
        _cityBlocked = blocked;
    }

    public void IsSleepingSet(bool sleeping)
    {
        _isSleeping = sleeping;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // The flag is set every time City loads, whatever its earlier value.
        if (scene.name == "City")
        {
            CityEntranceBlocked(true);
        }
    }

    public int GetCurrentHealth()
    {
        return healthManager.Health; // Return current health
    }
}
