using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the health of a slime enemy, including health bar display.
/// </summary>
public class SlimeHealthManager : MonoBehaviour
{
    [SerializeField] public Slider healthSlider;

    /// <summary>
    /// Also the starting value of _health.
    /// </summary>
    const int MaxHealth = 5;

    /// <summary>
    /// Writing _health directly skips the clamp and the slider update. The Health property does
    /// both.
    /// </summary>
    public int _health = MaxHealth;

    public int Health
    {
        get { return _health; }
        // With Health at 2, Hurt(3) gives 0, and Heal never goes past 5.
        set
        {
            //Clamping health so it cannot go into negatives
            _health = Mathf.Clamp(value, 0, MaxHealth);

            //Sets the slider health
            UpdateHealthValue();
        }
    }

    public void UpdateHealthValue()
    {
        //Changes the slider value with the current health
        healthSlider.value = Health;
    }

    // Apply damage to the slime
    public void Hurt(int amount)
    {
        Health -= amount;  //Takes damage based on amount of damage given
        SoundEffectManager.Play("Hurt");
    }

    // Heal the slime for the specified amount
    public void Heal(int amount)
    {        
        Health += amount;
    }
}
