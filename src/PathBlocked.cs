/*
 * Hides this blocking object once every StoneRune in the list reports IsActivated, checking each
 * frame until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathBlocked : MonoBehaviour
{
    [SerializeField] List<StoneRune> stoneRunes;

    private bool _pathOpened = false;

    void Update()
    {
        if (_pathOpened) return;

        // An empty stoneRunes list leaves this true, so the path opens on the first frame.
        bool allActivated = true;

        foreach (StoneRune rune in stoneRunes)
        {
            if (!rune.IsActivated)
            {
                allActivated = false;
                break;
            }
        }

        if (allActivated)
        {
            OpenPath();
        }
    }

    void OpenPath()
    {
        Debug.Log("All runes activated. Opening path!");
        gameObject.SetActive(false);

        _pathOpened = true;

        SoundEffectManager.Play("StoneP");
    }
}
