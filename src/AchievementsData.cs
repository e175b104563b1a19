/*
 * Declares the achievement identifiers. AchievementsHandler sends each member's name, produced by
 * ToString, to Steam and GOG, so the spelling of a member is the identifier the platforms receive.
 */
namespace SpaceCraft
{
    public class AchievementsData
    {
        /// <summary>
        /// Renaming a member changes the string sent to both platforms. Unity stores enum fields
        /// such as AchievementLocation.achievementToUnlock by numeric value, so inserting a member
        /// above existing ones shifts what a location already set up in a scene unlocks.
        /// </summary>
        public enum Ids
        {
            // Prologue
            /* Travel Around / Common rocks discovering */
            REACH_BLUE_SKY,
            REACH_CLOUDS,
            REACH_RAIN,
            /* Surivive */
            REACH_WATER,
            REACH_LAKES,
            REACH_MOSS, 
            REACH_HERBS,
            REACH_TREES, 
            /* Craft */
            CRAFT_POD, 
            CRAFT_LAUNCHPAD, 
            CRAFT_BIODOME,
            CRAFT_FLOWERSPREADER,  
            CRAFT_TREESPREADER,
            CRAFT_FOODGROWER,  
            CRAFT_NUCLEAR,  
            CRAFT_DNA,

            /* Rare Rock & Objects discovering */
            FOUND_IRIDIUM,
            FOUND_OSMIUM,
            FOUND_ZEOLITE,
            FOUND_PULSARQUARTZ,
            FOUND_FUSIONCELL,
            FOUND_GOLDENSEED,

            /* Locations */
            LOCATION_DOOR,

            /* Gameplay 2.0 */
            REACH_INSECTS, 
            CRAFT_FARM, 
            CRAFT_OREEXCTRACTOR, 
            LOCATION_SHROOMRIVER,
            EVENT_METEORHIT,
            LOCATION_LOSTPARADISE,
            REACH_ATMOSPHERE, 
            REACH_FISH, 
            FOUND_DRONE, 
            CRAFT_AUTOCRAFTER,
            CRAFT_TRADEPLATFORM,
            REACH_AMPHIBIANS,
            
            /* Open planet */
            TOKENS_TOTAL_100,
            TOKENS_TOTAL_1000,
            TOKENS_TOTAL_10000,
            TOKENS_TOTAL_100000
        }

    }
}
