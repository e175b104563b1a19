/*
 * Base class for build-ghost placement constraints. It removes itself from any object without a
 * ConstructibleGhost, and subclasses set the flag that GetIsRespected reports.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class BuildConstraint : MonoBehaviour
    {
        protected bool isConstraintRespected = true;
        private bool shouldBeActive = false;

        protected void Start()
        {
            if (GetComponent<ConstructibleGhost>() == null)
            {
                Destroy(this);
            }
        }

        public bool GetIsRespected()
        {
            return isConstraintRespected;
        }
    }
}
