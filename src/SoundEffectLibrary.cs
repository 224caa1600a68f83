/*
 * Maps each group's name to its clip list at Awake and returns a random clip for a given name.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SoundEffectLibrary : MonoBehaviour
{
    [SerializeField]
    private SoundEffectGroup[] soundEffectGroups;

    private Dictionary<string, List<AudioClip>> soundDictionary;

    private void Awake()
    {
        InitializeDictionary();
    }

    private void InitializeDictionary()
    {
        soundDictionary = new Dictionary<string, List<AudioClip>>();

        foreach (var soundEffectGroup in soundEffectGroups)
        {
            // Assigning through the indexer means a later group with the same name replaces the
            // earlier one.
            soundDictionary[soundEffectGroup.name] = soundEffectGroup.audioClips;
        }
    }

    public AudioClip GetRandomClip(string name)
    {
        if (soundDictionary.ContainsKey(name))
        {
            var audioClips = soundDictionary[name];
            if (audioClips.Count > 0)
            {
                // Integer Random.Range excludes its max, so with 3 clips the index is 0, 1 or 2.
                return audioClips[Random.Range(0, audioClips.Count)];
            }
        }

        // An unknown name or an empty list yields null.
        return null;
    }
}
