/*
 * Shows a range indicator of the given radius while the object is hovered. Under a
 * ConstructibleGhost parent the indicator is also shown from Start, until the first hover-out.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class ActionnableShowRange : Actionnable
    {
        public float range;
        public RangeViewer rangeViewer;

        void Start()
        {
            rangeViewer.SetRange(range);
            rangeViewer.SetDisplayStatus(false);
            if (GetComponentInParent<ConstructibleGhost>() != null)
            {
                // Always show range if a ghost
                rangeViewer.SetDisplayStatus(true);
            }

        }

        public override void OnHover()
        {
            rangeViewer.SetDisplayStatus(true);
            base.OnHover();
        }
        public override void OnHoverOut()
        {
            rangeViewer.SetDisplayStatus(false);
            base.OnHoverOut();
        }
    }
}
