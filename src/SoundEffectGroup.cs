/*
 * Serializable struct grouping audio clips under a name, editable in Unity's inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct SoundEffectGroup
{
    public string name;
    public List<AudioClip> audioClips;
}
