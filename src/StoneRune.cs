using UnityEngine;
using System.Collections;

/// <summary>
/// Rune that can be activated only once; activation plays the save sound and crossfades the unlit
/// sprite out and the lit one in.
/// </summary>
public class StoneRune : MonoBehaviour, IInteractable
{
    [SerializeField]
    private SpriteRenderer activeSprite;
    [SerializeField]
    private SpriteRenderer nonActiveStone;

    [SerializeField]
    private float fadeSpeed = 1f; // Default fade speed set to 1f

    // coroutines 
    IEnumerator fadeRoutine;
    IEnumerator fadeOutRoutine;

    private bool _isActivated = false;
    public bool IsActivated => _isActivated;
    void Start()
    {
    }

    public bool CanInteract()
    {
        // Prevent interaction if the rune is already activated
        return !_isActivated;
    }

    public void Interact()
    {
        // Once activated, nothing shown resets _isActivated to false, so later calls return here.
        if (!CanInteract()) return;

        SetActivated(true); // Activate the rune
        Debug.Log("Activated!");

        // Play Sound effect
        SoundEffectManager.Play("Save");
    }

    // Transition into the Save Effect 
    public void FadeToColor()
    {
        // start coroutine
        if (fadeRoutine != null)
        {
            // stop the coroutine if there is an active crouroutine
            StopCoroutine(fadeRoutine);
        }
        // fade the non-active stone to alpha 0
        fadeRoutine = NonActiveStone(0f);
        StartCoroutine(fadeRoutine);

        // start coroutine
        if (fadeOutRoutine != null)
        {
            // stop the coroutine if there is an active crouroutine
            StopCoroutine(fadeOutRoutine);
        }
        // fade the active sprite to alpha 1
        fadeOutRoutine = ActiveStone(1f);
        // Both fades run at once but at different rates: 0.2 per second takes 5 s from alpha 1 to
        // 0, while the default fadeSpeed of 1 takes 1 s from 0 to 1.
        StartCoroutine(fadeOutRoutine);
    }

    // Coroutine to change non-active stone alpha
    private IEnumerator NonActiveStone(float targetAlpha)
    {
        // MoveTowards lands exactly on the target, so this loop ends once the target is reached.
        while (!Mathf.Approximately(nonActiveStone.color.a, targetAlpha))
        {
            // move the current alpha towards the target alpha
            float alpha = Mathf.MoveTowards(nonActiveStone.color.a, targetAlpha, 0.2f * Time.deltaTime);
            // apply the new alpha value back to the non-active stone
            nonActiveStone.color = new Color(nonActiveStone.color.r,
                                    nonActiveStone.color.g, nonActiveStone.color.b, alpha);
            yield return null;
        } 
    }

    // Coroutine to change active alpha
    private IEnumerator ActiveStone(float targetAlpha)
    {
        while (!Mathf.Approximately(activeSprite.color.a, targetAlpha))
        {
            // move the current alpha towards the target alpha
            float alpha = Mathf.MoveTowards(activeSprite.color.a, targetAlpha, fadeSpeed * Time.deltaTime);
            // apply the new alpha value back to the active sprite
            activeSprite.color = new Color(activeSprite.color.r,
                                    activeSprite.color.g, activeSprite.color.b, alpha);
            yield return null;
        } 
    }

    // Coroutine wait 1 sec for fade trasition 
    private IEnumerator FadeEffect()
    {
        FadeToColor(); 
        // The wait only delays this coroutine's own end and holds back no other step.
        yield return new WaitForSeconds(1f);
    
    }

    // Set the rune's active state and trigger fading
    public void SetActivated(bool activated)
    {
        // Runs even when activated is false, so the fade to the lit sprite still starts.
        _isActivated = activated;

        // Start the fading coroutine
        StartCoroutine(FadeEffect());
    }
}
