/*
 * Stores one callback and its context (world object, group, integer) and runs it when the gamepad
 * hovers this element. If no callback was set, OnControllerHover does nothing.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class EventGamepadHover : MonoBehaviour
    {
        private System.Action<WorldObject, Group, int> callback;
        private WorldObject worldObject;
        private Group group;
        private int referenceInt;

        /// <summary>
        /// Calling this again replaces the callback and the context, so only the latest values are
        /// used.
        /// </summary>
        public void SetEventGamepadHover(System.Action<WorldObject, Group, int> _callBack = null, Group _group = null, WorldObject _worldObject = null, int _referenceInt = 0)
        {
            callback = _callBack;
            worldObject = _worldObject;
            group = _group;
            referenceInt = _referenceInt;
        }

        public void OnControllerHover()
        {
            if (callback != null)
            {
                callback.Invoke(worldObject, group, referenceInt);
            }
        }
    }
}
