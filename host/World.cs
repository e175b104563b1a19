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
        /// Places of the planet scene: a meadow around the lake where larvae join the pool, and west of the first landing
        /// site the shroom river and, beside it, the lost paradise, each unlocking its achievement when walked into.
        /// </summary>
        public static void PlanetPlaces(GameObject _lake)
        {
            GameObject meadow = Go("LarvaeMeadow");
            meadow.transform.position = _lake.transform.position;
            SectorScenes.Trigger(meadow, new Vector3(60f, 10f, 60f));
            Add<LarvaeZone>(meadow).larvaesToAddToPool = new List<GroupDataItem> { (GroupDataItem)GameData.Group("Larvae1") };
            AchievementPlace("ShroomRiver", new Vector3(470f, 0f, 500f), new Vector3(10f, 6f, 80f), AchievementsData.Ids.LOCATION_SHROOMRIVER);
            AchievementPlace("LostParadise", new Vector3(450f, 0f, 500f), new Vector3(20f, 6f, 20f), AchievementsData.Ids.LOCATION_LOSTPARADISE);
        }

        private static void AchievementPlace(string _name, Vector3 _position, Vector3 _size, AchievementsData.Ids _achievement)
        {
            GameObject place = Go(_name);
            place.transform.position = _position;
            place.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            SectorScenes.Trigger(place, _size);
            Add<AchievementLocation>(place).achievementToUnlock = _achievement;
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
