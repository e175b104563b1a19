/*
 * Snaps a construction ghost onto a matching SnapReceiver. The component removes itself unless it
 * lies under a ConstructibleGhost. Otherwise it saves its collider's bounds and, half a second
 * later, adds a trigger BoxCollider of that size centered on itself. Entering a receiver that
 * shares any listed identifier sets the receiver's first child as the target. From then on each
 * LateUpdate shifts the whole ghost by the offset to that target and lights the builder's snap
 * icon, until the offset gets too large.
 */
namespace SpaceCraft
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SnapPoint : MonoBehaviour
    {
        [Tooltip("This will only snap to collider with this SnapsIdentifier")]
        public List<DataConfig.SnapsIdentifier> identifiersToSnap;

        private Bounds saveColliderBounds;
        private BoxCollider newCollider;
        private Transform snapReceiverRef;
        private BuilderDisplayer builderDisplayer;
        private GameObject ghostObject;
        private bool isSnapped;

        /// <summary>
        /// Compared per axis, not as a true distance: an offset of (3.9, 3.9, 3.9) still snaps,
        /// while (4, 0, 0) releases.
        /// </summary>
        private float leaveSnapDistance = 4f;

        private void Start()
        {
            if (this.GetComponentInParent<ConstructibleGhost>() == null)
            {
                Destroy(this);
                return;
            }
            // Collider.bounds is the world-space axis-aligned box, and its size is reused as the
            // new collider's local size.
            this.saveColliderBounds = this.GetComponent<Collider>().bounds;
            // Snap returns while newCollider is null, so the ghost cannot be moved during the
            // first half second.
            this.Invoke("RecreateCollider", 0.5f);
            this.builderDisplayer = Managers.GetManager<DisplayersHandler>().GetBuilderDisplayer();
            this.ghostObject = this.GetComponentInParent<ConstructibleGhost>().gameObject;
        }

        private void RecreateCollider()
        {
            this.newCollider = this.gameObject.AddComponent<BoxCollider>();
            this.newCollider.center = new Vector3(0f, 0f, 0f);
            this.newCollider.size = this.saveColliderBounds.size;
            this.newCollider.isTrigger = true;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.GetComponent<SnapReceiver>() != null)
            {
                foreach (DataConfig.SnapsIdentifier snapIdentifier in this.identifiersToSnap)
                {
                    if (other.gameObject.GetComponent<SnapReceiver>().HasSnapIdentifier(snapIdentifier))
                    {
                        // The receiver must have at least one child; its first child is the point
                        // the ghost is pulled onto.
                        this.snapReceiverRef = other.gameObject.transform.GetChild(0);
                        this.isSnapped = true;
                        return;
                    }
                }
            }
        }

        private void LateUpdate()
        {
            if (this.isSnapped)
            {
                this.Snap();
            }

        }

        private void Snap()
        {
            if (this.newCollider == null)
            {
                return;
            }
            Vector3 distance = this.snapReceiverRef.transform.position - this.newCollider.gameObject.transform.position;
            if (Mathf.Abs(distance.x) < this.leaveSnapDistance
            && Mathf.Abs(distance.y) < this.leaveSnapDistance
            && Mathf.Abs(distance.z) < this.leaveSnapDistance)
            {
                // Shifting the ghost by the full offset puts this point on the target, and it is
                // reapplied every frame while in range.
                this.ghostObject.transform.position += distance;
                this.builderDisplayer.SetSnapsIconStatus(true);
                return;
            }
            // Once released, a new trigger enter is needed before the ghost snaps again.
            this.isSnapped = false;
            this.builderDisplayer.SetSnapsIconStatus(false);
        }

        /// <summary>
        /// Also runs after the early Destroy in Start, where builderDisplayer is still null and the
        /// check skips it.
        /// </summary>
        private void OnDestroy()
        {
            if (this.builderDisplayer != null)
            {
                this.builderDisplayer.SetSnapsIconStatus(false);
            }
        }

    }
}
