// Stand-in for UnityEngine.Canvas (Unity's engine is not available here): the root of a UI, a plain holder of its
// render settings; its objects are shown while it is enabled on an active object.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
    }
}
