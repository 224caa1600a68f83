/*
 * Fades a full-screen image's alpha toward 0 or 1, stopping the previous fade coroutine before
 * starting a new one so only one fade from this class runs at a time. FadeAndWait lets a caller's
 * coroutine yield until its fade ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIFade : Singleton<UIFade>
{
    [SerializeField] private float fadeSpeed = 1f;
    [SerializeField] public Image fadeScreen;

    private IEnumerator fadeRoutine;

    public void FadeToBlack()
    {
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
        }

        fadeRoutine = FadeRoutine(1);

        StartCoroutine(fadeRoutine);
    }

    public void FadeToClear()
    {
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
        }

        fadeRoutine = FadeRoutine(0);

        StartCoroutine(fadeRoutine);
    }

    private IEnumerator FadeRoutine(float targetAlpha)
    {
        // Ends once alpha is approximately at the target, so calling a fade when the image is
        // already there finishes in the first frame.
        while (!Mathf.Approximately(fadeScreen.color.a, targetAlpha))
        {
            // MoveTowards never overshoots. With fadeSpeed 1 at 60 frames per second, alpha moves
            // about 0.017 per frame, so a full fade takes about one second.
            var alpha = Mathf.MoveTowards(fadeScreen.color.a, targetAlpha, fadeSpeed * Time.deltaTime);

            fadeScreen.color = new Color(fadeScreen.color.r, fadeScreen.color.g, fadeScreen.color.b, alpha);

            yield return null;

        }
    }
    public IEnumerator FadeAndWait(float targetAlpha)
    {
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
        }

        fadeRoutine = FadeRoutine(targetAlpha);
        yield return StartCoroutine(fadeRoutine);
    }
}
