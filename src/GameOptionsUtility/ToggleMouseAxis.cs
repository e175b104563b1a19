/*
 * Binds a toggle to mouse axis inversion. isXaxis picks whether it drives the X or the Y setting,
 * so one component type serves both toggles.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Toggle))]
    public class ToggleMouseAxis : MonoBehaviour
    {
        /// <summary>
        /// Set per toggle in the inspector; false means the Y axis.
        /// </summary>
        public bool isXaxis;

        private void OnEnable()
        {
            InitializeEntries();
            GetComponent<Toggle>().onValueChanged.AddListener(UpdateOptions);
        }

        private void OnDisable()
        {
            GetComponent<Toggle>().onValueChanged.RemoveListener(UpdateOptions);
        }

        public void InitializeEntries()
        {
            ControlOption controls = GameOption.Get<ControlOption>();
            // Runs before OnEnable attaches the listener, so showing the stored value does not
            // write it back.
            GetComponent<Toggle>().isOn = isXaxis ? controls.mouseAxisX : controls.mouseAxisY;
        }

        private void UpdateOptions(bool value)
        {
            // Writes only the axis this toggle was set up for and leaves the other one unchanged.
            if (isXaxis)
            {
                GameOption.Get<ControlOption>().mouseAxisX = value;
            }
            else
            {
                GameOption.Get<ControlOption>().mouseAxisY = value;
            }
        }
    }
}
