// Stand-in for Unity: UnityEngine.Physics2D, the layer collision matrix of the project settings. The
// Engine makes no contact between colliders on layers that ignore each other.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
        }

        internal static bool IgnoresLayers(int layer1, int layer2)
        {
            return ignored.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
        }
    }
}
