// Stand-in for Unity: UnityEngine.UIElements is only named in a using; this keeps the namespace.
namespace UnityEngine.UIElements
{
    internal static class UIElementsNamespace
    {
    }
}
