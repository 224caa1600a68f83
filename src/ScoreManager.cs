/*
 * Keeps the coin count between 0 and 9999 and writes it to up to two text fields. GetCoin adds
 * through the Score setter, which clamps the value and refreshes both texts; Start also refreshes
 * them so the initial value appears.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance { get; private set; }

    [SerializeField] public TextMeshProUGUI coinText;
    [SerializeField] public TextMeshProUGUI coinCountQuest;
    public int _score = 10;
    private const int MaxCoin = 9999; // Max Coin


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

    public int Score
    {
        get { return _score; }
        set
        {
            // For example, 9995 plus 10 becomes 9999, and a negative result becomes 0.
            _score = Mathf.Clamp(value, 0, MaxCoin);
            UpdateCoinValue();
        }
    }

    private void Start()
    {
        UpdateCoinValue(); // Initialize the coin count
    }

    public void UpdateCoinValue()
    {
        // Each text is checked separately, so one unassigned field does not stop the other from
        // updating.
        if (coinText != null)
        {
            coinText.text = _score.ToString(); // Update coin display
        }
        if (coinCountQuest != null)
        {
            coinCountQuest.text = _score.ToString(); // Ensure the quest count is updated
        }
    }

    // Coin adder
    public void GetCoin(int amount)
    {
        Score += amount;
    }
}
