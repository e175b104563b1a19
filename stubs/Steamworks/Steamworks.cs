// Stand-in for Steamworks.NET (Valve's Steam API for C#) and its SteamManager script: no Steam client runs here,
// so Steam is never initialised and the calls do nothing and report failure, as the real API does without one. Asked
// whether it is initialised, it says so on the console.
namespace Steamworks
{
    public static class SteamUserStats
    {
        /// <summary>False: without a Steam client nothing is unlocked.</summary>
        public static bool SetAchievement(string _name)
        {
            return false;
        }

        /// <summary>False: without a Steam client nothing is sent.</summary>
        public static bool StoreStats()
        {
            return false;
        }
    }
}

/// <summary>The scene script that starts Steam; here it never does.</summary>
public class SteamManager : UnityEngine.MonoBehaviour
{
    /// <summary>False: no Steam client runs here.</summary>
    public static bool Initialized
    {
        get
        {
            UnityEngine.Debug.Log("SteamManager: not initialised, no Steam client runs here");
            return false;
        }
    }
}
