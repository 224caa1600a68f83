/*
 * Tracks mana between 0 and maxMana, regenerates it over time, and shows it on a slider. Each
 * frame copies mana to the slider and adds frame time to a timer, and every 5 seconds one point
 * returns if mana is below the maximum. TakeMana and IncreaseMana both go through the clamping
 * Mana setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaManager : MonoBehaviour
{
    public static ManaManager Instance { get; private set; }

    [SerializeField] private Slider manaSlider;
    [SerializeField] private int mana = 100; // Default mana
    public int maxMana = 100;          // Max mana
    private float manaRegenInterval = 5f;
    private float regenTimer;

    public int Mana
    {
        get { return mana; }
        set
        {
            mana = Mathf.Clamp(value, 0, maxMana);
        }
    }

    void Awake()
    {
        // Singleton pattern
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    void Update()
    {
        UpdateSlider();
        regenTimer += Time.deltaTime;

        // Check if regenerate interval is reached
        if (regenTimer >= manaRegenInterval)
        {
            // The timer goes back to zero rather than down by the interval, so that frame's
            // overshoot is dropped.
            regenTimer = 0f; // Reset timer
            RegenerateMana(); // Call regenerate method
        }
    }

    private void RegenerateMana()
    {
        if (mana < maxMana)
        {
            Mana += 1;
            Debug.Log("Mana regenerated. Current Mana: " + Mana);
        }
    }

    private void UpdateSlider()
    {
        manaSlider.value = mana;
    }

    public void IncreaseMana(int amount)
    {
        Mana += amount;
    }

    public void TakeMana(int value)
    {
        // Clamped at 0: taking 30 from 20 leaves 0.
        Mana -= value; // Reduce mana by the specified value
        Debug.Log("Mana taken. Current Mana: " + Mana);
    }
}
