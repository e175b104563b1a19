// Stand-in for the GameOptionsUtility library (a Unity package of game options): the graphics option, of which
// the game reads the quality level.
using UnityEngine;

namespace GameOptionsUtility
{
    /// <summary>The quality level, kept in PlayerPrefs; 4 until one is chosen.</summary>
    public class GraphicOption : GameOption
    {
        public class Preferences
        {
            public const string prefix = "GameOptions.Graphics.";
            public const string quality = prefix + "Quality";
        }

        [SerializeField]
        protected int m_DefaultQuality = 4;

        public int quality
        {
            get { return PlayerPrefs.GetInt(Preferences.quality, m_DefaultQuality); }
            set { PlayerPrefs.SetInt(Preferences.quality, value); }
        }

        public override void Apply()
        {
            QualitySettings.SetQualityLevel(quality);
        }
    }
}
