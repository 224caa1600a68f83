// Stand-in for Unity: the SerializeField attribute (the Inspector shows and keeps the field).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
