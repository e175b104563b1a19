/*
 * Connects the game scene's manager components and the player's components to data assets loaded
 * from Resources by folder and id, and builds the information display's UI object. Group and Stage
 * turn an id into an asset loaded from "Groups/" or "TerraformStages/". Groups, stageIds and the
 * inline lists build on those two methods. Manager finds each manager component in the scene,
 * including inactive ones, and SetAll hands named field values to the imported Set one pair at a
 * time. Managers and Player work only through side effects, and a missing manager throws partway
 * through, leaving earlier assignments in place.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The data assets that the game scene's objects point to, as the editor had them set.
    /// </summary>
    public static class GameData
    {
        public static GroupData Group(string _id)
        {
            // Resources.Load returns null when no GroupData exists at that path; for example,
            // Group("Drone1") looks up "Groups/Drone1".
            GroupData groupData = Resources.Load<GroupData>("Groups/" + _id);
            // A missing group is only logged and null is still returned, so callers and the fields
            // they fill can end up holding null.
            if (groupData == null)
            {
                Debug.LogError("No group " + _id + " in the catalogue");
            }
            return groupData;
        }

        public static List<GroupData> Groups(params string[] _ids)
        {
            // Keeps one entry per id in call order, nulls included, so Groups("Drone1",
            // "DroneStation1") always gives a two-item list.
            return _ids.Select(Group).ToList();
        }

        public static TerraformStage Stage(string _id)
        {
            // Unlike Group, a missing stage is not logged and simply comes back as null.
            return Resources.Load<TerraformStage>("TerraformStages/" + _id);
        }

        /// <summary>
        /// Managers loads these in this order into the global stage list, so its 14 entries run
        /// from "Barren" to "Complete" in exactly this sequence.
        /// </summary>
        public static readonly string[] stageIds = { "Barren", "BlueSky", "Clouds", "Rain", "Water", "Lakes", "Moss", "Herbs", "Trees", "Insects", "Atmosphere", "Fish", "Amphibians", "Complete" };

        /// <summary>Sets every field of _target named in _fields to the data of that path.</summary>
        public static void SetAll(object _target, params (string field, object value)[] _fields)
        {
            // Pairs go to Set one at a time in argument order; nothing here checks that a field
            // exists or that a value's type fits it.
            foreach ((string field, object value) in _fields)
            {
                Set(_target, field, value);
            }
        }

        public static GameObject InformationDisplayerPrefab()
        {
            // The text child is created under the UI root and stored on the displayer before Wire
            // runs on it, and the root is what the caller receives.
            GameObject root = UiRoot("InformationDisplayer");
            InformationDisplayer displayer = root.AddComponent<InformationDisplayer>();
            displayer.textPlaceHolder = Add<TextMeshProUGUI>(Go("InformationText", root));
            Wire(displayer);
            return root;
        }

        public static void Managers()
        {
            // Each Group call logs its own missing id, but the assignment still happens with the
            // null value.
            SetAll(Manager<GameSettingsHandler>(),
                ("groupsExtractors", Groups("OreExtractor1")), ("groupDrones", Groups("Drone1", "DroneStation1")),
                ("groupAutocrafter", Group("AutoCrafter1")), ("groupTeleporters", Group("Teleporter1")), ("groupSpaceTrading", Group("TradePlatform1")));
            TerraformStagesHandler stages = Manager<TerraformStagesHandler>();
            // A missing stage becomes a null entry at its position instead of being dropped, so
            // the list keeps 14 entries.
            stages.allGlobalTerraStage = stageIds.Select(Stage).ToList();
            stages.updateInterval = 1f;
            Manager<WaterHandler>().waterTerraformStage = Stage("Water");
            Manager<LogisticManager>().droneStationGroup = Group("DroneStation1");
            UnlockingHandler unlocking = Manager<UnlockingHandler>();
            unlocking.tier1GroupToUnlock = Groups("CompassChip", "MapChip", "MultiToolMineSpeed1", "EquipmentIncrease1", "AirFilter1");
            // These assets are loaded directly, without the logging Group adds, so a missing loot
            // stage, story event or planet enters its list as null without any message.
            Manager<InventoryLootHandler>().lootTerraStages = new List<InventoryLootStage> { Resources.Load<InventoryLootStage>("LootStages/Barren"), Resources.Load<InventoryLootStage>("LootStages/Moss") };
            StoryEventsHandler storyEvents = Manager<StoryEventsHandler>();
            storyEvents.availableEvents = new[] { "Welcome", "FirstSky", "OldLog", "Storm" }.Select(id => Resources.Load<StoryEventData>("StoryEvents/" + id)).ToList();
            storyEvents.eventsTryEveryHour = 360f;
            Manager<PlanetLoader>().availablePlanets = new List<PlanetData> { Resources.Load<PlanetData>("Planets/Prime") };
            AchievementsHandler achievements = Manager<AchievementsHandler>();
            SetAll(achievements, ("stageSky", Stage("BlueSky")), ("stageClouds", Stage("Clouds")), ("stageRain", Stage("Rain")), ("stageWater", Stage("Water")),
                ("stageLakes", Stage("Lakes")), ("stageMoss", Stage("Moss")), ("stageHerbs", Stage("Herbs")), ("stageTrees", Stage("Trees")),
                ("stageInsects", Stage("Insects")), ("stageAtmosphere", Stage("Atmosphere")), ("stageFish", Stage("Fish")), ("stageAmphibians", Stage("Amphibians")),
                ("groupPod", Group("Pod")), ("groupLaunchPlatform", Group("LaunchPlatform")), ("groupBiodome", Group("Grower1")), ("groupFlowerSpreader", Group("TreeSpreader1")),
                ("groupTreeSpreader", Group("TreeSpreader1")), ("groupTreeSpreader2", Group("TreeSpreader1")), ("groupFoodGrower", Group("FoodGrower1")),
                ("groupNuclear", Group("NuclearReactor1")), ("groupDnamanipulator", Group("DNAManipulator")), ("groupGoldenSeed", Group("GoldenSeed")),
                ("groupPulsarQuartz", Group("PulsarQuartz")), ("groupFusionCell", Group("UraniumRod")), ("groupFarm", Group("ButterflyFarm1")),
                ("groupOreExtractor", Group("OreExtractor1")), ("groupDrone", Group("Drone1")), ("groupAutocrafter", Group("AutoCrafter1")),
                ("groupTradePlatform", Group("TradePlatform1")), ("groupIridium", Group("Iridium")), ("groupOsmium", Group("Osmium")), ("groupZeolite", Group("Zeolite")));
            TutorialHandler tutorial = Manager<TutorialHandler>();
            // The tier 3 and tier 4 backpack and oxygen tank fields reuse the tier 2 group ids.
            SetAll(tutorial, ("backPackGroup", Group("Backpack1")), ("backPackGroupt2", Group("Backpack2")), ("backPackGroupt3", Group("Backpack2")), ("backPackGroupt4", Group("Backpack2")),
                ("podGroup", Group("Pod")), ("doorGroup", Group("Door")), ("oxygenTankGroup", Group("OxygenTank1")), ("oxygenTankGroupt2", Group("OxygenTank2")),
                ("oxygenTankGroupt3", Group("OxygenTank2")), ("oxygenTankGroupt4", Group("OxygenTank2")), ("buildChipGroup", Group("MultiToolBuild1")),
                ("windTurbineGroup", Group("WindTurbine1")), ("solarPanelGroup", Group("SolarPanel1")), ("drillGroup", Group("Drill1")), ("drillGroupT2", Group("Drill2")),
                ("heaterGroup", Group("Heater1")), ("heaterGroupT2", Group("Heater2")), ("screenTerraformation", Group("ScreenTerraformation")),
                ("screenUnlockables", Group("ScreenUnlockables")), ("screenTerraStage", Group("ScreenTerraStage")), ("vegetubeGroup", Group("Vegetube1")),
                ("vegetubeGroupT2", Group("Vegetube2")), ("blueSkyTerraStage", Stage("BlueSky")));
            // Needs textFirstStep already assigned on the tutorial handler; if it is null, reading
            // gameObject throws and the rest of Managers does not run.
            Add<LocalizedText>(tutorial.textFirstStep.gameObject).textId = "Tutorial_firstSteps";
            // TerrainVisualsHandler is looked up twice here, once to reach the updater being
            // filled and once as the value for that updater's own back reference, and each lookup
            // searches the scene again.
            SetAll(Manager<TerrainVisualsHandler>().terrainMossUpdater, ("updateEvery", 5f), ("startMossTerraStage", Stage("Moss")), ("endMossTerraStage", Stage("Trees")),
                ("rocketMossGroup", Group("RocketPlants1")), ("mossPotentialColors", new List<Color> { new Color(0.3f, 0.6f, 0.2f) }), ("naturalMossLayersCount", 1),
                ("terrainVisualsHandler", Manager<TerrainVisualsHandler>()), ("layersToMoss", new List<TerrainLayer> { Resources.Load<TerrainLayer>("Art/GroundLayer") }));
            PanelsResources panels = Manager<PanelsResources>();
            // Enum.GetValues returns the subtypes sorted by their underlying values, not by
            // declaration order.
            panels.panelsSubtypes = System.Enum.GetValues(typeof(DataConfig.BuildPanelSubType)).Cast<DataConfig.BuildPanelSubType>().ToList();
            panels.panelsGameObjects = Catalogue.GetPanelVisuals();
            panels.panelsGroupItems = Catalogue.GetPanelGroups();
        }

        public static void Player(GameObject _player)
        {
            // GetComponent returns null when the player lacks that component; SetAll then receives
            // null as its target, and the direct field write on canisterGroup throws.
            SetAll(_player.GetComponent<PlayerGaugesHandler>(), ("startBreathMoreStage", Stage("Insects")), ("noNeedForOxygenStage", Stage("Atmosphere")),
                ("oxygenRebreatherGroupData", Group("AirFilter1")));
            _player.GetComponent<PlayerStatus>().canisterGroup = Group("Canister");
            SetAll(_player.GetComponent<PlayerVegetationAround>(), ("isActive", true), ("herbsStart", Stage("Herbs")), ("herbsEnd", Stage("Trees")),
                ("herbsGameObjects", new List<GameObject> { Prefab("Herb", () => Go("Herb")) }), ("poolSize", 20), ("radius", 20), ("minSize", 0.5f),
                ("maxSize", 1.5f), ("updateInterval", 2f), ("changeOnlyIfMoveMoreThan", 5f));
            SetAll(_player.GetComponent<PlayerLarvaeAround>(), ("isActive", true), ("larvaesStart", Stage("Herbs")), ("larvaesEnd", Stage("Insects")),
                ("larvaesToSpawn", new List<GroupDataItem> { (GroupDataItem)Group("Larvae1") }), ("maxLarvaeToSpawn", 5), ("radius", 20), ("updateInterval", 5f));
        }

        private static T Manager<T>() where T : Component
        {
            // Passing true includes inactive objects, FirstOrDefault takes whichever match comes
            // first in the returned array, and the throw expression turns an empty search into an
            // exception naming the missing type.
            return Object.FindObjectsOfType<T>(true).FirstOrDefault() ?? throw new System.InvalidOperationException("No " + typeof(T).Name + " in the scene");
        }
    }
}
