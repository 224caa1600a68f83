// Stand-in for Unity: UnityEngine.Coroutine, a running IEnumerator with its nested ones.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal object waitingOn;
        internal int yieldFrame;
        internal int yieldPhase;
        internal double resumeAt;
        internal bool done;
    }
}
