using UnityEngine;

/// <summary>
/// Marker attribute with no members. Unity's serializer does not read it; tagged fields are
/// serialized because they are public.
/// </summary>
class SerializedFieldAttribute : System.Attribute
{
    public SerializedFieldAttribute ()
    {
    }
}
