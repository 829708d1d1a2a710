// Stand-in for Unity's inspector and serialization attributes (markers only; SerializeField is read by the Instantiate copy).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    // Marks the engine's own links inside stand-in types; the Instantiate copy skips them.
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class EngineLinkAttribute : Attribute { }
}
