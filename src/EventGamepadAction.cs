/*
 * Lets a UI element respond to gamepad actions. SetEventGamepadAction stores up to three callbacks
 * together with one shared context: a world object, a group and an integer. OnControllerAction
 * then sends that same context to the callback that matches the action. A Button is enabled, or
 * added, only while a controller is in use, so the element can be selected with a gamepad.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class EventGamepadAction : MonoBehaviour
    {
        private System.Action<WorldObject, Group, int> callBackAction;
        private System.Action<WorldObject, Group, int> callBackConsume;
        private System.Action<WorldObject, Group, int> callBackDrop;
        private WorldObject worldObject;
        private Group group;
        private int referenceInt;

        /// <summary>
        /// All parameters are optional. Callbacks left null are simply skipped when their action
        /// arrives.
        /// </summary>
        public void SetEventGamepadAction(System.Action<WorldObject, Group, int> _callBackAction = null, Group _group = null, WorldObject _worldObject = null, int _referenceInt = 0, System.Action<WorldObject, Group, int> _callBackConsume = null, System.Action<WorldObject, Group, int> _callBackDrop = null)
        {
            callBackAction = _callBackAction;
            callBackConsume = _callBackConsume;
            callBackDrop = _callBackDrop;
            worldObject = _worldObject;
            group = _group;
            referenceInt = _referenceInt;
            // An existing Button is switched on or off to match controller use. If there is no
            // Button and no controller is in use, nothing is added.
            if (GetComponent<Button>() != null)
            {
                GetComponent<Button>().enabled = GamepadConfigHandler.GetIsUsingController();
            }
            else
            {
                if (!GamepadConfigHandler.GetIsUsingController())
                {
                    return;
                }
                Button button = gameObject.AddComponent<Button>();
                ColorBlock colors = button.colors;
                // A red selected colour shows which element has gamepad focus.
                colors.selectedColor = Color.red;
                button.colors = colors;
            }
        }

        public void OnControllerAction(DataConfig.ControllerActions _action)
        {
            // For Action, the stored callback runs first and then the Button's onClick listeners.
            // The method returns here, so the other actions are not checked.
            if (_action == DataConfig.ControllerActions.Action)
            {
                if (callBackAction != null)
                {
                    callBackAction.Invoke(worldObject, group, referenceInt);
                }
                if (gameObject.GetComponent<Button>().onClick != null)
                {
                    gameObject.GetComponent<Button>().onClick.Invoke();
                }
                return;
            }
            if (_action == DataConfig.ControllerActions.Consume)
            {
                if (callBackConsume != null)
                {
                    callBackConsume.Invoke(worldObject, group, referenceInt);
                }
                return;
            }
            if (_action == DataConfig.ControllerActions.Drop)
            {
                if (callBackDrop != null)
                {
                    callBackDrop.Invoke(worldObject, group, referenceInt);
                }
            }
        }
    }
}
