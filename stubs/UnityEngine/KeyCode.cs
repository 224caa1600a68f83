// Stand-in for Unity: UnityEngine.KeyCode, the keys the scripts read with the legacy Input.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }
}
