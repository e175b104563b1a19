// Stand-in for UnityEngine.UI.RectMask2D (Unity's engine is not available here): clips its children to its rect
// while enabled; the stand-in draws nothing, so it only holds enabled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour
    {
        protected RectMask2D()
        {
        }
    }
}
