// Stand-in for Unity: UnityEngine.AudioSource. No sound output: it prints what it would play.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Console.WriteLine($"[sound] {clip.name}" + (pitch != 1f ? $" at pitch {pitch}" : "") + (volume != 1f ? $" at volume {volume}" : ""));
            }
        }
    }
}
