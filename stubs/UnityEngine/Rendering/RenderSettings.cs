// Stand-in for UnityEngine.RenderSettings, QualitySettings, Screen, Cursor, SystemInfo and Gizmos (Unity's engine is not available here): hold the values set.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class RenderSettings
    {
        private static Material skyboxValue;

        /// <summary>A blank skybox material until one is set.</summary>
        public static Material skybox
        {
            get
            {
                if (ReferenceEquals(skyboxValue, null))
                {
                    skyboxValue = new Material(Shader.Find("Skybox/Procedural"));
                    skyboxValue.name = "Default-Skybox";
                }
                return skyboxValue;
            }
            set { skyboxValue = value; }
        }

        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static float reflectionIntensity { get; set; } = 1f;
    }

    public static class QualitySettings
    {
        private static int level = 5;

        public static string[] names { get; } = new string[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int _index)
        {
            SetQualityLevel(_index, true);
        }

        public static void SetQualityLevel(int _index, bool _applyExpensiveChanges)
        {
            // _applyExpensiveChanges is ignored because only the level number is kept.
            level = Mathf.Clamp(_index, 0, names.Length - 1);
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
        public static bool visible { get; set; } = true;
    }

    /// <summary>The size of the stand-in's screen, 1920 by 1080 unless the host sets another.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

    }

    public static class SystemInfo
    {
        private static string identifier;

        /// <summary>A hash of the machine and user names, the same on every run on this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (identifier == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    identifier = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return identifier;
            }
        }
    }

    /// <summary>Editor drawing aids; nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireCube(Vector3 _center, Vector3 _size)
        {
        }
    }
}
