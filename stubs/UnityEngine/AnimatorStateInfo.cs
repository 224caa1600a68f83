// Stand-in for Unity: UnityEngine.AnimatorStateInfo.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            this.name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }

        public float normalizedTime { get; }

        /// <summary>
        /// Matches the bare state name only, whereas Unity also accepts the layer-qualified path.
        /// </summary>
        public bool IsName(string name)
        {
            return this.name == name;
        }
    }
}
