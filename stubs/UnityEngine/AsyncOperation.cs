// Stand-in for Unity: UnityEngine.AsyncOperation, done once its scene has loaded.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
