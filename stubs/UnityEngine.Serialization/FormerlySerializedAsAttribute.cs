// Stand-in for Unity's UnityEngine.Serialization: src imports the namespace but uses nothing in it (the attribute is a bare marker).
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
    }
}
