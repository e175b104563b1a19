// Stand-in for UnityEngine.UI's layout (Unity's engine is not available here): GridLayoutGroup holds its cell size
// and spacing; the stand-in does not place children, so LayoutRebuilder has nothing to rebuild.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        protected LayoutGroup()
        {
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;

        protected GridLayoutGroup()
        {
        }

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Unity lays the children out at once; the stand-in keeps positions as set, so there is nothing to do.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform _layoutRoot)
        {
        }
    }
}
