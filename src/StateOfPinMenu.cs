/*
 * Holds the single pin-found flag behind a static Instance and keeps the pinSprite image enabled
 * only while that flag is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateOfPinMenu : MonoBehaviour
{
    public static StateOfPinMenu Instance;

    private bool _pinIsFound ; 

    public bool PinIsFound => _pinIsFound;

    [SerializeField] private Image pinSprite;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        // This also runs on a duplicate that is about to be destroyed. Since the flag starts
        // false, the image starts hidden.
        ShowOrHide();
    }



    public void ShowOrHide()
    {
        if (pinSprite == null) return;

        if (_pinIsFound) pinSprite.enabled = true;
        else pinSprite.enabled = false;
    }

    public void SetPinFound(bool found)
    {
        _pinIsFound = found;
        ShowOrHide();
    }
}
