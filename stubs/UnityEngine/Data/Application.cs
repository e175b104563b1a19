// Stand-in for UnityEngine.Application (Unity's engine is not available here): the data folders, the version,
// the platform, and Quit, which only raises a flag that the host reads (the process is never killed here).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The platforms that Application.platform reports; values as Unity numbers them.</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        /// <summary>Environment variable naming the folder that persistentDataPath returns.</summary>
        public const string dataPathVariable = "SPACECRAFT_DATA_PATH";

        /// <summary>What Application.version returns.</summary>
        public const string defaultVersion = "1.0.0";

        private static string persistentPath;
        private static bool quitting;

        /// <summary>
        /// The folder where the game keeps its saves and PlayerPrefs: the one set by SetPersistentDataPath, else
        /// the folder named by SPACECRAFT_DATA_PATH, else SpaceCraft under the user's local application data (or
        /// the temporary folder). Created if missing. Written with '/' separators, without a trailing one, as Unity
        /// writes it.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    persistentPath = NormalizeFolder(GetDefaultPersistentDataPath());
                }
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
        }

        /// <summary>
        /// Host-facing: makes persistentDataPath return <paramref name="_path"/> (created if missing), so that a
        /// run or a test uses its own folder. PlayerPrefs are read again from the new folder.
        /// </summary>
        public static void SetPersistentDataPath(string _path)
        {
            if (string.IsNullOrEmpty(_path))
            {
                throw new ArgumentException("The persistent data path can't be empty.", nameof(_path));
            }
            persistentPath = NormalizeFolder(_path);
            Directory.CreateDirectory(persistentPath);
            PlayerPrefs.Reload();
        }

        private static string GetDefaultPersistentDataPath()
        {
            string fromEnvironment = Environment.GetEnvironmentVariable(dataPathVariable);
            if (!string.IsNullOrWhiteSpace(fromEnvironment))
            {
                return fromEnvironment;
            }
            string localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            if (string.IsNullOrEmpty(localData))
            {
                localData = Path.GetTempPath();
            }
            return Path.Combine(localData, "SpaceCraft");
        }

        private static string NormalizeFolder(string _path)
        {
            string full = Path.GetFullPath(_path).Replace('\\', '/');
            if (full.Length > 1 && full.EndsWith("/") && !full.EndsWith(":/"))
            {
                full = full.TrimEnd('/');
            }
            return full;
        }

        /// <summary>The game's data folder as a built player has it: SpaceCraft_Data beside the program.</summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "SpaceCraft_Data").Replace('\\', '/'); }
        }

        /// <summary>False: the scripts run as in a built player, never inside the editor.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string version
        {
            get { return defaultVersion; }
        }

        /// <summary>The player of the system this runs on.</summary>
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>Host-facing: true once Quit was called; the host reads it and stops running frames.</summary>
        public static bool isQuitting
        {
            get { return quitting; }
        }

        /// <summary>
        /// Asks the application to quit: raises isQuitting and sends OnApplicationQuit to every script, once. The
        /// process goes on; the host ends it.
        /// </summary>
        public static void Quit()
        {
            if (quitting)
            {
                return;
            }
            quitting = true;
            Debug.Log("Application.Quit: quit requested");
            PlayerLoop.Quit();
        }

        /// <summary>No browser or file manager here: the address is only logged.</summary>
        public static void OpenURL(string _url)
        {
            Debug.Log("Application.OpenURL: " + _url);
        }
    }
}
