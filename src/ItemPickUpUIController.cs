using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a pop-up with a picked-up item's name and icon for a few seconds, then hides it.
/// </summary>
public class ItemPickUpUIController : MonoBehaviour
{
    public static ItemPickUpUIController Instance { get; private set; }

    [SerializeField] private GameObject popUp;
    [SerializeField] private TMP_Text itemNameText;
    [SerializeField] private Image itemIcon;
    [SerializeField] private float displayTime = 3f;

    private Coroutine hideRoutine;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// A new pick-up replaces the one shown and restarts the timer.
    /// </summary>
    public void ShowItemPickup(string itemName, Sprite icon)
    {
        itemNameText.SetText(itemName);
        itemIcon.sprite = icon;
        popUp.SetActive(true);

        if (hideRoutine != null)
        {
            StopCoroutine(hideRoutine);
        }
        hideRoutine = StartCoroutine(HideAfterDelay());
    }

    private IEnumerator HideAfterDelay()
    {
        yield return new WaitForSeconds(displayTime);
        popUp.SetActive(false);
        hideRoutine = null;
    }
}
