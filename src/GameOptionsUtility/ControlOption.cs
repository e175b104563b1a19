/*
 * Stores the player's control settings in PlayerPrefs and pushes them to the active player. Each
 * property reads its key on every access and falls back to the serialized default when the key is
 * missing. Each setter writes straight back, and nothing is cached. Setting a property does not
 * change the player; Apply reads the current values and passes them to the player's look and
 * movement components. The slider and toggle widgets reach this option through
 * GameOption.Get<ControlOption>().
 */
using SpaceCraft;
using UnityEngine;

namespace GameOptionsUtility
{
    internal class ControlOption : GameOption
    {
        public class Preferences
        {
            /// <summary>
            /// Every key starts with this prefix, so fov is stored under
            /// "GameOptions.Controls.Fov"; renaming a key orphans any values saved under the old
            /// one.
            /// </summary>
            public const string prefix = "GameOptions.Controls.";
            public const string mouseSensitivity = prefix + "MouseSensitivity";
            public const string gamepadSensitivity = prefix + "GamepadSensitivity";
            public const string mouseAxisX = prefix + "MouseAxisX";
            public const string mouseAxisY = prefix + "MouseAxisY";
            public const string autoRun = prefix + "AutoRun";
            public const string fov = prefix + "Fov";
        }

        /// <summary>
        /// These defaults are used only when PlayerPrefs has no value for the matching key;
        /// changing them does not alter values already saved.
        /// </summary>
        [Header("Defaults")]
        [SerializeField]
        protected float m_DefaultSensitivity = 0.02f;
        [SerializeField]
        protected float m_DefaultGamepadSensitivity = 3f;
        [SerializeField]
        protected bool m_DefaultMouseAxisX;
        [SerializeField]
        protected bool m_DefaultMouseAxisY;
        [SerializeField]
        protected float m_DefaultFov = 60f;
        [SerializeField]
        protected bool m_DefaultAutoRun;

        public float mouseSensitivity
        {
            get { return PlayerPrefs.GetFloat(Preferences.mouseSensitivity, m_DefaultSensitivity); }
            set { PlayerPrefs.SetFloat(Preferences.mouseSensitivity, value); }
        }

        public float gamepadSensitivity
        {
            get { return PlayerPrefs.GetFloat(Preferences.gamepadSensitivity, m_DefaultGamepadSensitivity); }
            set { PlayerPrefs.SetFloat(Preferences.gamepadSensitivity, value); }
        }

        public bool mouseAxisX
        {
            // Booleans are stored as ints: true writes 1, false writes 0, and any stored value
            // other than 1 reads as false.
            get { return PlayerPrefs.GetInt(Preferences.mouseAxisX, m_DefaultMouseAxisX ? 1 : 0) == 1; }
            set { PlayerPrefs.SetInt(Preferences.mouseAxisX, value ? 1 : 0); }
        }

        public bool mouseAxisY
        {
            get { return PlayerPrefs.GetInt(Preferences.mouseAxisY, m_DefaultMouseAxisY ? 1 : 0) == 1; }
            set { PlayerPrefs.SetInt(Preferences.mouseAxisY, value ? 1 : 0); }
        }

        public float fov
        {
            get { return PlayerPrefs.GetFloat(Preferences.fov, m_DefaultFov); }
            set { PlayerPrefs.SetFloat(Preferences.fov, value); }
        }

        public bool autoRun
        {
            get { return PlayerPrefs.GetInt(Preferences.autoRun, m_DefaultAutoRun ? 1 : 0) == 1; }
            set { PlayerPrefs.SetInt(Preferences.autoRun, value ? 1 : 0); }
        }

        public override void Apply()
        {
            // Without a PlayersManager there is no player to configure, so the saved values wait
            // for a later Apply.
            if (Managers.GetManager<PlayersManager>() == null)
            {
                return;
            }

            // Each line fetches the active player controller again. Sensitivities, axis inversion
            // and field of view go to the look component, and auto-run goes to the movement
            // component.
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerLookable().SetSensitivity(mouseSensitivity);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerLookable().SetGamepadSensitivity(gamepadSensitivity);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerLookable().SetInvertMouseAxis(mouseAxisX, mouseAxisY);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerLookable().SetFov(fov);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerMovable().SetAutoRun(autoRun);
        }
    }
}
