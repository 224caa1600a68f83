// Stand-in for Unity: UnityEngine.ParticleSystem, playing for its duration (1 s when not told).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool played;
        private double playedAt;

        /// <summary>
        /// Stand-in only: seconds one play lasts.
        /// </summary>
        public float duration { get; set; } = 1f;

        public bool isPlaying => played && Time.now - playedAt < duration - 1e-6;

        public void Play()
        {
            played = true;
            playedAt = Time.now;
        }
    }
}
