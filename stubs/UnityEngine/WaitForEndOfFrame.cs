// Stand-in for Unity: UnityEngine.WaitForEndOfFrame, resumed after the frame's physics.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
