// Stand-in for Unity: UnityEngine.Quaternion; only the identity rotation is used.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
