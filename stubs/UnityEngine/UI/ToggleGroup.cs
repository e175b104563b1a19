// Stand-in for UnityEngine.UI.ToggleGroup (Unity's engine is not available here): turning one of its toggles on
// turns the others off; unless allowSwitchOff, the last one on stays on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        private List<Toggle> toggles = new List<Toggle>();

        protected ToggleGroup()
        {
        }

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        protected override void Start()
        {
            EnsureValidState();
            base.Start();
        }

        public void RegisterToggle(Toggle _toggle)
        {
            if (!toggles.Contains(_toggle)) { toggles.Add(_toggle); }
        }

        public void UnregisterToggle(Toggle _toggle)
        {
            toggles.Remove(_toggle);
        }

        /// <summary>Turns off every other toggle of the group (with or without their onValueChanged).</summary>
        public void NotifyToggleOn(Toggle _toggle, bool _sendCallback = true)
        {
            foreach (Toggle other in toggles.ToList())
            {
                if (other == _toggle) { continue; }
                if (_sendCallback) { other.isOn = false; }
                else { other.SetIsOnWithoutNotify(false); }
            }
        }

        /// <summary>Without allowSwitchOff, turns the first toggle on when none is.</summary>
        public void EnsureValidState()
        {
            if (!m_AllowSwitchOff && !AnyTogglesOn() && toggles.Count > 0)
            {
                toggles[0].isOn = true;
                NotifyToggleOn(toggles[0]);
            }
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t && t.isOn);
        }

    }
}
