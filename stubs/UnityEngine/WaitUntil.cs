// Stand-in for Unity: UnityEngine.WaitUntil, checked once a frame.
using System;

namespace UnityEngine
{
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
