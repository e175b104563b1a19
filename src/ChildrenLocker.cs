/*
 * In the editor, hides every descendant of this object from the hierarchy and blocks editing on it
 * while autoLock is set, and clears those flags when unlocked; the root object itself is never
 * changed. actionToUnlockHasBeenMade records an explicit unlock, so later inspector validation
 * does not hide the children again.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ChildrenLocker : MonoBehaviour
    {

        public bool autoLock = true;
        private bool actionToUnlockHasBeenMade = false;

        private void OnValidate()
        {
            if (!autoLock) return;
            if (!actionToUnlockHasBeenMade)
            {
                ChangeState(true);
            }
        }

        private void UnLockScene()
        {
            actionToUnlockHasBeenMade = true;
            ChangeState(false);
        }

        private void LockScene()
        {
            actionToUnlockHasBeenMade = false;
            ChangeState(true);
        }

        private void ChangeState(bool _lock)
        {
            // Passing true includes inactive children, so they are locked and unlocked along with
            // the active ones.
            var transformsInside = this.GetComponentsInChildren<Transform>(true);
            foreach (var transformInside in transformsInside)
            {
                if (transformInside == base.gameObject.transform) continue;
                transformInside.gameObject.hideFlags = _lock ? HideFlags.HideInHierarchy | HideFlags.NotEditable : HideFlags.None;
            }

        }
    }
}
