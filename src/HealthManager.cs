/*
 * Holds player health between 0 and 10 and mirrors it on a slider. Hurt and Heal go through the
 * Health setter, which clamps the value and then refreshes the slider; for example, Hurt(3) at 2
 * health gives 0, not -1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour
{
    public static HealthManager Instance { get; private set; }

    [SerializeField] public Slider healthSlider;
    public int _health = 10;
    private const int MaxHealth = 10;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
    }

    public int Health
    {
        get { return _health; }
        set
        {
            _health = Mathf.Clamp(value, 0, MaxHealth);
            UpdateHealthValue();
        }
    }

    public void UpdateHealthValue()
    {
        healthSlider.value = _health;
    }

    public void Hurt(int amount)
    {
        Health -= amount;
    }

    public void Heal(int amount)
    {
        Health += amount;
    }

}
