using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The planet scene "Prime" that PlanetLoader loads over the game scene: the ground with a trigger below it, water,
    /// and the ores, loot containers, water source and toxic pool placed around the landing site.
    /// </summary>
    public static class PrimeScene
    {
        public const string sceneName = "Prime";
        public static void Build()
        {
            PlanetScene planet = Make<PlanetScene>("Planet");
            planet.planetData = Resources.Load<PlanetData>("Planets/Prime");

            GameObject ground = Go("Ground");
            Terrain terrain = ground.AddComponent<Terrain>();
            terrain.terrainData = new TerrainData();
            terrain.terrainData.terrainLayers = new[] { Resources.Load<TerrainLayer>("Art/GroundLayer") };
            BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
            groundCollider.center = new Vector3(1000f, -5f, 1000f);
            groundCollider.size = new Vector3(2000f, 10f, 2000f);
            Add<HomemadeTag>(ground).homemadeTag = DataConfig.HomemadeTag.SurfaceTerrain;

            GameObject water = Go("Lake");
            water.layer = LayerMask.NameToLayer(GameConfig.layerWaterName);
            water.transform.position = GameConfig.positionsForEscapePod[0].position + new Vector3(60f, -3.47f, 0f);
            BoxCollider waterCollider = water.AddComponent<BoxCollider>();
            waterCollider.isTrigger = true;
            waterCollider.size = new Vector3(40f, 4f, 40f);
            Add<WaterVolume>(water);
            Add<HomemadeTag>(water).homemadeTag = DataConfig.HomemadeTag.IsUnderWater;
            // Below the ground: whoever falls through it is sent back to safety.
            Add<HomemadeTag>(SectorScenes.Zone("UnderTerrain", new Vector3(1000f, -45f, 1000f), new Vector3(2000f, 10f, 2000f))).homemadeTag = DataConfig.HomemadeTag.IsUnderTerrain;
            SkyEvents.PlanetZones();
            Terraform.PlanetParts(water);
            World.PlanetPlaces(water);
            int id = 1000001;
            foreach (PositionAndRotation site in GameConfig.positionsForEscapePod.Concat(GameConfig.positionsForEscapePodRift)
                .Concat(GameConfig.positionsForEscapePodSandFalls).Concat(GameConfig.positionsForEscapePodCrater)
                .Concat(GameConfig.positionsForEscapePodWaterfall).Concat(GameConfig.positionsForEscapePodRandomOthers))
            {
                id = LandingSite(site.position, id);
            }
        }

        /// <summary>West of a landing site: an arc of ores, loose items and a water source; a toxic pool south; a loot crate far north, a supply crate and an old log beside it.</summary>
        private static int LandingSite(Vector3 _site, int _id)
        {
            GameObject ground = Go("SiteGround");
            ground.transform.position = new Vector3(_site.x, _site.y - 5f, _site.z);
            ground.AddComponent<BoxCollider>().size = new Vector3(60f, 10f, 60f);
            Add<HomemadeTag>(ground).homemadeTag = DataConfig.HomemadeTag.SurfaceTerrain;
            // Terrain as the rest of the ground is, where tree spreaders, herbs and asteroids look for it.
            ground.AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(60f, 10f, 60f) };
            GameObject waterSource = Go("WaterSource");
            waterSource.transform.position = _site + new Vector3(-6f, 0.5f, 6f);
            waterSource.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
            ActionDrink drink = Add<ActionDrink>(waterSource);
            drink.drinkValue = 10;
            drink.groupDataWaterFilter = GameData.Group("WaterFilter1");
            string[] ores = { "Iron", "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium", "Ice", "Iron", "Silicon" };
            for (int i = 0; i < ores.Length; i++)
            {
                float angle = (180f + (i % 2 == 0 ? 1 : -1) * 14f * ((i + 1) / 2)) * Mathf.Deg2Rad;
                FromScene(ores[i], ores[i] + "Rock" + (i + 1), _site + new Vector3(Mathf.Cos(angle) * 8f, 0f, Mathf.Sin(angle) * 8f), _id++);
            }
            FromScene("WaterBottle1", "LooseWaterBottle", _site + new Vector3(-4f, 0f, -3f), _id++);
            FromScene("OxygenCapsule1", "LooseOxygenCapsule", _site + new Vector3(-4f, 0f, 3f), _id++);
            // South: a toxic pool that hurts the player standing in it.
            DamageZone damage = Add<DamageZone>(SectorScenes.Zone("ToxicPool", _site + new Vector3(0f, 0f, -10f), new Vector3(4f, 2f, 4f)));
            damage.damagePerHit = 5;
            damage.damageHitInterval = 1f;
            damage.audioOnDamage = Resources.Load<AudioClip>("Art/ToxicBurn");
            GameObject loot = FromScene("Container1", "LootCrate", _site + new Vector3(0f, 0f, 30f), _id++);
            InventoryFromScene lootInventory = Add<InventoryFromScene>(loot);
            Set(lootInventory, "size", 10);
            Set(lootInventory, "everyTimeGroups", GameData.Groups("Backpack1", "OxygenTank1", "Iron", "WaterBottle1", "MultiToolBuild1", "MultiToolDeconstruct1", "Iron"));
            // Its content shows on two shelves of five slots.
            InventoryShowContent showContent = loot.AddComponent<InventoryShowContent>();
            showContent.objectsContainer = new List<GameObject>();
            for (int i = 0; i < 10; i++)
            {
                GameObject slot = Go("Slot" + (i + 1), loot);
                slot.transform.localPosition = new Vector3(-0.4f + 0.2f * (i % 5), 0.3f + 0.5f * (i / 5), 0f);
                showContent.objectsContainer.Add(slot);
            }
            Wire(showContent);
            // North-east: a crate whose loot InventoryLootHandler chooses by the terraformation stage, and whose lamp lights when it is full.
            GameObject supply = FromScene("Container1", "SupplyCrate", _site + new Vector3(8f, 0f, 30f), _id++);
            InventoryFromScene supplyInventory = Add<InventoryFromScene>(supply);
            Set(supplyInventory, "size", 10);
            Set(supplyInventory, "terraStageLootAdded", 3);
            // With random ores, three more slots and a chance at each rare ore.
            InventoryLootDependingOnGameSettings settingsLoot = Add<InventoryLootDependingOnGameSettings>(supply);
            settingsLoot.activateOnRandomizeOres = true;
            settingsLoot.increaseSize = 3;
            settingsLoot.groupsToAddRandomly = GameData.Groups("Iridium", "Osmium", "Zeolite");
            settingsLoot.chanceForEachGroup = 50;
            GameObject fullLamp = Go("FullLamp", supply);
            fullLamp.transform.localPosition = new Vector3(0f, 1.4f, 0f);
            fullLamp.AddComponent<Light>();
            fullLamp.SetActive(false);
            InventoryHideIfFull hideIfFull = supply.AddComponent<InventoryHideIfFull>();
            hideIfFull.objectsToShow = new List<GameObject> { fullLamp };
            Wire(hideIfFull);
            // Between the crates: the survey team's old log, read where it lies.
            GameObject note = Go("OldLogNote");
            note.transform.position = _site + new Vector3(4f, 0.5f, 30f);
            note.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 0.4f);
            Add<ActionReadble>(note).messageData = Resources.Load<MessageData>("Messages/OldLog");
            SectorScenes.Place(_site);
            World.PlaceVein(_site);
            Terraform.PlaceStageSign(_site);
            return _id;
        }

        /// <summary>A world object placed in the scene, known by its unique id.</summary>
        private static GameObject FromScene(string _groupId, string _name, Vector3 _position, int _uniqueId)
        {
            GameObject placed = Object.Instantiate(Catalogue.GetPrefab(_groupId));
            placed.name = _name;
            placed.transform.position = _position;
            Set(placed.GetComponent<WorldUniqueId>() ?? placed.AddComponent<WorldUniqueId>(), "worldUniqueId", _uniqueId);
            WorldObjectFromScene fromScene = placed.GetComponent<WorldObjectFromScene>() ?? placed.AddComponent<WorldObjectFromScene>();
            Set(fromScene, "groupData", GameData.Group(_groupId));
            fromScene.randomAppearance = true;
            fromScene.chanceToAppear = 100f;
            return placed;
        }
    }
}
