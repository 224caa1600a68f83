// Stand-in for Unity: UnityEngine.Events.UnityEventBase.
namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
    }
}
