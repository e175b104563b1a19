/*
 * Stores language, screen shake sensitivity and brightness in PlayerPrefs, using serialized
 * defaults when a key is absent. Apply pushes shake sensitivity to the active player's camera
 * shake and brightness to the environment updater. Language is not applied here.
 */
using SpaceCraft;
using UnityEngine;

namespace GameOptionsUtility
{
    internal class GeneralOption : GameOption
    {
        public class Preferences
        {
            /// <summary>
            /// Every key shares this prefix, for example "GameOptions.General.Brightness".
            /// </summary>
            public const string prefix = "GameOptions.General.";
            public const string language = prefix + "Language";
            public const string shakeSensitivity = prefix + "ShakeSensitivity";
            public const string brightness = prefix + "Brightness";
        }

        [Header("Defaults")]
        [SerializeField]
        protected int m_DefaultLanguage;
        [SerializeField]
        protected float m_DefaultShakeSensitivity = 1f;
        [SerializeField]
        protected float m_DefaultBrightness = 0.2f;

        /// <summary>
        /// This is the dropdown index that DropDownLanguage saves, not a language code.
        /// </summary>
        public int language
        {
            get { return PlayerPrefs.GetInt(Preferences.language, m_DefaultLanguage); }
            set { PlayerPrefs.SetInt(Preferences.language, value); }
        }

        public float shakeSensitivity
        {
            get { return PlayerPrefs.GetFloat(Preferences.shakeSensitivity, m_DefaultShakeSensitivity); }
            set { PlayerPrefs.SetFloat(Preferences.shakeSensitivity, value); }
        }

        public float brightness
        {
            get { return PlayerPrefs.GetFloat(Preferences.brightness, m_DefaultBrightness); }
            set { PlayerPrefs.SetFloat(Preferences.brightness, value); }
        }

        public override void Apply()
        {
            // The two checks are independent, so whichever manager exists still gets its setting.
            if (Managers.GetManager<PlayersManager>() != null)
            {
                Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCameraShake().SetShakeSensitivity(shakeSensitivity);
            }

            if (Managers.GetManager<EnvironmentUpdater>() != null)
            {
                Managers.GetManager<EnvironmentUpdater>().SetBrightness(brightness);
            }
        }
    }
}
