// Stand-in for UnityEngine.RectTransform (Unity's engine is not available here): a Transform with anchors, pivot,
// size and anchored position, the anchored position kept as the local position's offset from the anchors.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        protected RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return anchorMinValue; }
            set { SetKeepingAnchoredPosition(() => anchorMinValue = value); }
        }

        public Vector2 anchorMax
        {
            get { return anchorMaxValue; }
            set { SetKeepingAnchoredPosition(() => anchorMaxValue = value); }
        }

        /// <summary>The pivot, in fractions of the rect; moving it keeps the anchored position, as Unity does.</summary>
        public Vector2 pivot
        {
            get { return pivotValue; }
            set { SetKeepingAnchoredPosition(() => pivotValue = value); }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        /// <summary>Where the pivot is, from the anchors' reference point in the parent rect.</summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                Vector3 local = localPosition;
                return new Vector2(local.x - reference.x, local.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        /// <summary>The rect in local space, around the pivot: its size is the parent's between the anchors plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = GetSize();
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        private Vector2 GetSize()
        {
            Vector2 parentSize = GetParentSize();
            return new Vector2(parentSize.x * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x,
                parentSize.y * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y);
        }

        private Vector2 GetParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            return parentRect != null ? parentRect.rect.size : Vector2.zero;
        }

        private Vector2 AnchorReference()
        {
            RectTransform parentRect = parent as RectTransform;
            if (parentRect == null) { return Vector2.zero; }
            Rect area = parentRect.rect;
            Vector2 anchor = new Vector2(Mathf.Lerp(anchorMinValue.x, anchorMaxValue.x, pivotValue.x), Mathf.Lerp(anchorMinValue.y, anchorMaxValue.y, pivotValue.y));
            return new Vector2(area.xMin + area.width * anchor.x, area.yMin + area.height * anchor.y);
        }

        private void SetKeepingAnchoredPosition(System.Action _change)
        {
            Vector2 anchored = anchoredPosition;
            _change();
            anchoredPosition = anchored;
        }
    }
}
