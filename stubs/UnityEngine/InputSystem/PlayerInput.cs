// Stand-in for UnityEngine.InputSystem.PlayerInput (Unity's engine is not available here): with the "Send Messages"
// behaviour, each action the host's input performs is sent as the message "On" + action name to its GameObject.
namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Sends the player's actions to the scripts of its GameObject, as Unity's PlayerInput does with "Send Messages":
    /// the host calls SendAction("Move", new Vector2(0, 1)) and every script there with OnMove(InputValue) (or OnMove())
    /// gets it. Nothing is sent while the component is disabled or its GameObject inactive.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        /// <summary>Host side: performs the action; a null value is a button press (1).</summary>
        public void SendAction(string _actionName, object _value)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            InputValue inputValue = new InputValue(_value ?? 1f);
            gameObject.SendMessage("On" + _actionName, inputValue, SendMessageOptions.DontRequireReceiver);
        }
    }
}
