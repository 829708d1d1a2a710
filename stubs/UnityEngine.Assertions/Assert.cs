// Stand-in for Unity's UnityEngine.Assertions: src imports the namespace but calls nothing in it.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
