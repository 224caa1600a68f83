using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a fixed duration down once per frame and mirrors the remaining seconds on an optional
/// slider; the slider may be left unassigned.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    [SerializeField] private float countdownTime = 120f; // 2 minutes
    [SerializeField] private Slider countdownSlider; // Reference to the UI Slider
    private float timeRemaining;
    private bool isCounting;
    public bool IsBurning = false; // Flag to indicate if the timer is burning
    /// <summary>
    /// Also true before Start has run, since timeRemaining is still zero until then.
    /// </summary>
    public bool IsTimerFinished => timeRemaining <= 0f;
    public float TimeRemaining => timeRemaining;

    private void Start()
    {
        // Ensure the slider is assigned and configure it
        if (countdownSlider != null)
        {
            countdownSlider.maxValue = countdownTime;
            countdownSlider.value = countdownTime;
        }

        // Without this the timer would read as finished on the first frame it is checked.
        timeRemaining = countdownTime;
    }

    private void Update()
    {
        // Stops decrementing at zero, but the last frame can overshoot, so timeRemaining may end
        // slightly negative.
        if (isCounting && timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime;

            // Update the slider value
            if (countdownSlider != null)
            {
                countdownSlider.value = timeRemaining;
            }
        }
    }

    public void StartTimer()
    {
        isCounting = true;
        // Restarting always begins from the full duration, even after StopTimer.
        timeRemaining = countdownTime; // Reset time on start
        if (countdownSlider != null)
        {
            countdownSlider.value = timeRemaining;
        }
    }

    public void StopTimer()
    {
        isCounting = false;
    }

    /// <summary>
    /// Refills the time without changing whether it is counting.
    /// </summary>
    public void ResetTimer()
    {
        timeRemaining = countdownTime;
        if (countdownSlider != null)
        {
            countdownSlider.value = timeRemaining;
        }
    }
}
