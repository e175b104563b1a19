/*
 * Sets a Steam achievement by identifier and stores the stats, but only outside the prologue build
 * and once the Steam manager reports it is initialized.
 */
using Steamworks;
using UnityEngine;

namespace SpaceCraft
{
    public static class SteamAchievements
    {
        public static void UnLockSteamAchievement(string achievementStringId)
        {
            if (GameConfig.IsPrologue)
            {
                return;
            }
            
            if (SteamManager.Initialized)
            {
                SteamUserStats.SetAchievement(achievementStringId);
                SteamUserStats.StoreStats();
            }
        }
    }
}
