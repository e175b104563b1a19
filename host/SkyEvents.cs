using System.Linq;
using UnityEngine;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The weather's settings in the game scene (MeteoHandler's timing, the rockets whose launch brings a meteo event)
    /// and the asteroid zones of the planet scene.
    /// </summary>
    public static class SkyEvents
    {
        /// <summary>The open ground where asteroids may land, far from the landing sites.</summary>
        public static readonly Vector3 asteroidField = new Vector3(1500f, 0f, 1500f);

        private static readonly string[] launchedRockets = { "RocketOxygen1", "RocketHeat1", "RocketPressure1", "RocketPlants1", "RocketInsects1", "RocketMap1" };

        public static void Managers()
        {
            MeteoHandler meteo = Object.FindObjectsOfType<MeteoHandler>(true).First();
            meteo.updateTimer = 0.5f;
            meteo.tryToLaunchEventEvery = 5f;
            meteo.eventChanceOnOneHundred = 1f;
            MeteoSendInSpace sendInSpace = meteo.GetComponent<MeteoSendInSpace>();
            sendInSpace.groupsData = GameData.Groups(launchedRockets);
            sendInSpace.meteoEvents = launchedRockets.Select(id => Resources.Load<MeteoEventData>("Meteo/Asteroid")).ToList();
        }

        /// <summary>A spawn box high over the asteroid field, and the field where they may land.</summary>
        public static void PlanetZones()
        {
            GameObject sky = Go("AsteroidSpawnBox");
            sky.transform.position = asteroidField + new Vector3(0f, 300f, 0f);
            BoxCollider skyBox = sky.AddComponent<BoxCollider>();
            skyBox.isTrigger = true;
            skyBox.size = new Vector3(100f, 10f, 100f);
            sky.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            sky.AddComponent<AsteroidZone>().isSpawnBow = true;
            GameObject field = Go("AsteroidField");
            field.transform.position = asteroidField;
            BoxCollider fieldBox = field.AddComponent<BoxCollider>();
            fieldBox.isTrigger = true;
            fieldBox.size = new Vector3(20f, 20f, 20f);
            field.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
            field.AddComponent<AsteroidZone>().isAuthorizedPlace = true;
        }
    }
}
