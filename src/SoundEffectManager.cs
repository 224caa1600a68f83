using UnityEngine;

/// <summary>
/// Plays sound effects by group name from the SoundEffectLibrary on the same object, and dialogue
/// voices at a given pitch. The static calls use whichever instance woke last.
/// </summary>
public class SoundEffectManager : MonoBehaviour
{
    private static AudioSource audioSource;
    private static AudioSource voiceSource;
    private static SoundEffectLibrary soundEffectLibrary;

    [SerializeField] private AudioSource voiceAudioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        soundEffectLibrary = GetComponent<SoundEffectLibrary>();
        // The voice gets its own source so its pitch does not change the other effects.
        voiceSource = voiceAudioSource != null ? voiceAudioSource : audioSource;
    }

    /// <summary>
    /// Plays a random clip of the named group; an unknown name plays nothing.
    /// </summary>
    public static void Play(string soundName)
    {
        AudioClip audioClip = soundEffectLibrary.GetRandomClip(soundName);
        if (audioClip != null)
        {
            audioSource.PlayOneShot(audioClip);
        }
    }

    public static void PlayVoice(AudioClip audioClip, float pitch)
    {
        voiceSource.pitch = pitch;
        voiceSource.PlayOneShot(audioClip);
    }
}
