using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The planet scene "Prime" that PlanetLoader loads over the game scene: the ground, water, and the ores, loot
    /// containers and water source placed around the landing site.
    /// </summary>
    public static class PrimeScene
    {
        public const string sceneName = "Prime";
        private static readonly Vector3 landingSite = GameConfig.positionsForEscapePod[0].position;

        public static void Build()
        {
            PlanetScene planet = Make<PlanetScene>("Planet");
            planet.planetData = Resources.Load<PlanetData>("Planets/Prime");

            GameObject ground = Go("Ground");
            Terrain terrain = ground.AddComponent<Terrain>();
            terrain.terrainData = new TerrainData();
            terrain.terrainData.terrainLayers = new[] { new TerrainLayer() };
            BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
            groundCollider.center = new Vector3(1000f, -5f, 1000f);
            groundCollider.size = new Vector3(2000f, 10f, 2000f);
            Add<HomemadeTag>(ground).homemadeTag = DataConfig.HomemadeTag.SurfaceTerrain;

            GameObject water = Go("Lake");
            water.transform.position = new Vector3(landingSite.x + 60f, -1f, landingSite.z);
            BoxCollider waterCollider = water.AddComponent<BoxCollider>();
            waterCollider.isTrigger = true;
            waterCollider.size = new Vector3(40f, 4f, 40f);
            Add<WaterVolume>(water);
            Add<HomemadeTag>(water).homemadeTag = DataConfig.HomemadeTag.IsUnderWater;
            GameObject waterSource = Go("WaterSource");
            waterSource.transform.position = new Vector3(landingSite.x + 6f, 0.5f, landingSite.z - 6f);
            waterSource.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
            ActionDrink drink = Add<ActionDrink>(waterSource);
            drink.drinkValue = 10;
            drink.groupDataWaterFilter = GameData.Group("WaterFilter1");

            int id = 1000001;
            string[] ores = { "Iron", "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium", "Ice", "Iron", "Silicon" };
            for (int i = 0; i < ores.Length; i++)
            {
                float angle = i * Mathf.PI * 2f / ores.Length;
                Vector3 position = landingSite + new Vector3(Mathf.Cos(angle) * 8f, 0f, Mathf.Sin(angle) * 8f);
                position.y = 0.25f;
                FromScene(ores[i], ores[i] + "Rock" + (i + 1), position, id++);
            }
            GameObject loot = FromScene("Container1", "LootCrate", landingSite + new Vector3(0f, 0f, 14f), id++);
            InventoryFromScene lootInventory = Add<InventoryFromScene>(loot);
            Set(lootInventory, "size", 10);
            Set(lootInventory, "everyTimeGroups", GameData.Groups("Iron", "OxygenCapsule1", "WaterBottle1"));
        }

        /// <summary>A world object placed in the scene, known by its unique id.</summary>
        private static GameObject FromScene(string _groupId, string _name, Vector3 _position, int _uniqueId)
        {
            GameObject placed = Object.Instantiate(Catalogue.GetPrefab(_groupId));
            placed.name = _name;
            placed.transform.position = new Vector3(_position.x, Mathf.Max(_position.y, 0f), _position.z);
            Set(placed.AddComponent<WorldUniqueId>(), "worldUniqueId", _uniqueId);
            WorldObjectFromScene fromScene = placed.AddComponent<WorldObjectFromScene>();
            Set(fromScene, "groupData", GameData.Group(_groupId));
            fromScene.randomAppearance = true;
            fromScene.chanceToAppear = 100f;
            return placed;
        }
    }
}
