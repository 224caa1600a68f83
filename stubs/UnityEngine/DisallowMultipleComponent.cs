// Stand-in for Unity: the DisallowMultipleComponent attribute (an editor check; no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
