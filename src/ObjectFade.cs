/*
 * Fades a sprite's alpha toward fadeAmount while a non-trigger Player collider is inside its
 * trigger, and back to full opacity when a Player collider leaves. Each fade is a coroutine that
 * interpolates alpha from the current value over fadeTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectFade : MonoBehaviour
{
    [SerializeField] private float fadeAmount = 0.07f;
    [SerializeField] private float fadeTime = 4f;

    private SpriteRenderer spriteRenderer;


    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !other.isTrigger)
        {
            StartCoroutine(FadeRoutine(spriteRenderer, fadeTime, spriteRenderer.color.a, fadeAmount));
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(FadeRoutine(spriteRenderer, fadeTime, spriteRenderer.color.a, 1f));
        }
    }

    private IEnumerator FadeRoutine(SpriteRenderer spriteRenderer, float fadeTime, float startValue, float targetFade)
    {
        float elapsedTime = 0;
        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;

            // elapsedTime / fadeTime runs from 0 to 1; with fadeTime 4 and a 1 second frame it is
            // 0.25, a quarter of the way to the target. Lerp clamps values past 1, so the last
            // frame lands exactly on targetFade.
            float newAlpha = Mathf.Lerp(startValue, targetFade, elapsedTime / fadeTime);

            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g,
                                            spriteRenderer.color.b, newAlpha);

            yield return null;
        }
    }
}
