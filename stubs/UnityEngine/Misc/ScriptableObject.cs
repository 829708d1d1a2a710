// Stand-in for Unity's ScriptableObject: a plain asset object.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
