/*
 * Sets one GOG Galaxy achievement by identifier and stores it, doing nothing in the prologue
 * build. Any exception from the Galaxy calls is swallowed so the caller continues.
 */
using System;
using Galaxy.Api;
using UnityEngine;

namespace SpaceCraft
{
    public static class GogAchievements
    {
        public static void UnLockGogAchievement(string achievementStringId)
        {
            if (GameConfig.IsPrologue)
            {
                return;
            }
            
            try
            {
                IStats stats = GalaxyInstance.Stats();
                stats.SetAchievement(achievementStringId);
                stats.StoreStatsAndAchievements();
            }
            catch (Exception)
            {
            }
            
        }
    }
}
