/*
 * Binds a toggle to the saved auto-run setting: on enable it shows the stored value, and each
 * later change writes it back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Toggle))]
    public class ToggleAutoRun : MonoBehaviour
    {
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
            // Runs before OnEnable attaches the listener, so loading the stored value does not
            // write it back.
            GetComponent<Toggle>().isOn = GameOption.Get<ControlOption>().autoRun;
        }

        private void UpdateOptions(bool value)
        {
            GameOption.Get<ControlOption>().autoRun = value;
        }
    }
}
