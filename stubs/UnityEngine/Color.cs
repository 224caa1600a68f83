// Stand-in for Unity: UnityEngine.Color.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);

        public static Color white => new Color(1f, 1f, 1f, 1f);

    }
}
