using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The world's generation and surroundings: in the game scene the ores the randomizer shuffles, the day and night
    /// cycle and the musics; in the planet scene an ore vein beside each landing site, shown on the map, a larvae meadow
    /// and the places that unlock an achievement.
    /// </summary>
    public static class World
    {
        private static readonly string[] shuffledOres = { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium" };

        public static void Build()
        {
            WorldRandomizer randomizer = Object.FindObjectOfType<WorldRandomizer>();
            randomizer.toReplace = GameData.Groups(shuffledOres);
            randomizer.canBeReplacedBy = GameData.Groups(shuffledOres);
            EnvironmentDayNightCycle dayNight = Object.FindObjectOfType<EnvironmentDayNightCycle>();
            dayNight.fullDayStayTime = 1f;
            dayNight.nightFallSpeed = 2f;
            GameObject musics = Go("Musics");
            musics.AddComponent<AudioSource>();
            Add<MusicsHandler>(musics).musicsFiles = new List<AudioClip>
            {
                Resources.Load<AudioClip>("Art/MusicDunes"), Resources.Load<AudioClip>("Art/MusicWind"), Resources.Load<AudioClip>("Art/MusicStars")
            };
        }

        /// <summary>
        /// Places of the planet scene: a meadow around the lake with larvae of its own, and west of the first landing
        /// site the shroom river and, beside it, the lost paradise, each unlocking its achievement when walked into.
        /// </summary>
        public static void PlanetPlaces(GameObject _lake)
        {
            Add<LarvaeZone>(SectorScenes.Zone("LarvaeMeadow", _lake.transform.position, new Vector3(60f, 10f, 60f))).larvaesToAddToPool
                = new List<GroupDataItem> { (GroupDataItem)GameData.Group("Larvae2") };
            Add<AchievementLocation>(SectorScenes.Zone("ShroomRiver", new Vector3(470f, 0f, 500f), new Vector3(10f, 6f, 80f))).achievementToUnlock
                = AchievementsData.Ids.LOCATION_SHROOMRIVER;
            Add<AchievementLocation>(SectorScenes.Zone("LostParadise", new Vector3(450f, 0f, 500f), new Vector3(20f, 6f, 20f))).achievementToUnlock
                = AchievementsData.Ids.LOCATION_LOSTPARADISE;
        }

        /// <summary>Under the ores west of a landing site, a vein of the first tier that the map shows.</summary>
        public static void PlaceVein(Vector3 _site)
        {
            GameObject vein = Go("OreVein");
            vein.transform.position = _site + new Vector3(-8f, -3f, 0f);
            vein.AddComponent<BoxCollider>().size = new Vector3(6f, 2f, 6f);
            MachineGenerationGroupVein groupVein = Add<MachineGenerationGroupVein>(vein);
            groupVein.groups = GameData.Groups("Iron", "Iron", "Titanium");
            groupVein.oreVeinIdentifer = DataConfig.OreVeinIdentifer.tier1;
            groupVein.showOnMap = true;
        }
    }
}
