// Stand-in for UnityEngine.GUIUtility (Unity's engine is not available here): the copy buffer is kept in memory.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
