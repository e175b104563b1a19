/*
 * Holds game-wide settings as public static fields that other code reads directly: outbound link
 * strings, supported language identifiers, mode flags, starting inventory and equipment sizes,
 * physics layer names, localization key prefixes, escape pod spawn poses grouped by area, scene
 * locations and a map from world unit types to multiplier group ids. None of them is readonly, so
 * any caller can reassign or mutate them at runtime and every later reader sees the change. Static
 * initializers run in declaration order, which matters where one field is built from others.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class GameConfig
    {
        public static string AppName = "PlanetCrafter";
        public static string SteamStorePageApp = "steam://StoreAppPage/STEAM_APP_ID/";
        public static string SteamStorePageUrl = "https://store.steampowered.com/app/STEAM_APP_ID/The_Planet_Crafter/";
        public static string CorruptedFileUrl = "https://steamcommunity.com/sharedfiles/filedetails/?id=SHARED_FILE_ID";
        public static string TwitterUrl = "https://twitter.com/alvotra";
        public static string DiscordUrl = "https://discordapp.com/invite/DISCORD_INVITE_CODE";

        /// <summary>
        /// Ten lowercase identifiers; because this is a mutable List, entries can be added or
        /// removed at runtime.
        /// </summary>
        public static List<string> TranslatedLangages = new List<string> { "english", "russian", "schinese", "french", "german", "spanish", "portuguese", "polish", "japanese", "korean" };
        public static bool IsPrologue = false;
        public static float PrologueMaxTerraIndex = 200000f;
        public static bool IsDevBranch = false;
        public static bool IsTrailerBuild = false;


        public static int startPlayerInventorySize = 12;
        public static int startPlayerEquipmentSize = 4;

        public static float timeBeforeLockInInventory = 8f;

        public static string layerDeconstructionName = "Deconstruction";
        public static string layerSectorName = "Sector";
        /// <summary>
        /// Ignore Raycast is Unity's built-in layer name, space included; each string must match a
        /// layer defined in the project, because Unity's LayerMask.NameToLayer returns -1 for an
        /// unknown name.
        /// </summary>
        public static string layerIgnoreRaycast = "Ignore Raycast";
        public static string layerWaterName = "Water";
        public static string layerPanelName = "Panel";
        /// <summary>
        /// Built from the layer name fields above when the class initializes, so those fields must
        /// stay declared first or these entries would be null; reassigning a name field later does
        /// not update either array, which keep the strings taken at initialization.
        /// </summary>
        public static string[] commonIgnoredLayers = { layerIgnoreRaycast, layerPanelName, layerSectorName, layerDeconstructionName };
        /// <summary>
        /// The same four layers plus Water, kept as a separate array so editing one does not affect
        /// the other.
        /// </summary>
        public static string[] commonIgnoredAndWater = { layerIgnoreRaycast, layerPanelName, layerSectorName, layerDeconstructionName, layerWaterName };

        public static float dyingTime = 9f;

        /// <summary>
        /// Each prefix ends in an underscore, so appending an id such as EscapePod to GROUP_NAME_
        /// yields GROUP_NAME_EscapePod.
        /// </summary>
        public static string localizationGroupDescriptionId = "GROUP_DESC_";
        public static string localizationGroupNameId = "GROUP_NAME_";
        public static string localizationGroupCategoryId = "GROUP_CATEG_";
        public static string localizationWorldUnitId = "WORLDUNIT_";
        public static string localizationTerraStageId = "TERRASTAGE_";
        public static string localizationMultiplierId = "MULTIPLIER_";

        public static Vector3 spaceLocation = new Vector3(-500, -500, -500);
        public static string saveHiddenIdentifier = "Backup";

        public static string groupIdForEscapePod = "EscapePod";

        /// <summary>
        /// Poses are grouped into one list per area, holding four, two, one, one, one and seven
        /// entries in order. Quaternion components are rounded to two decimals and passed straight
        /// to the constructor, which does not normalize them, so (0.01, -0.49, 0.01, 0.87) has a
        /// length of about 0.9986 rather than 1; the first entry here is the identity rotation.
        /// </summary>
        public static List<PositionAndRotation> positionsForEscapePod = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(558.2f, 2.47f, 494.1f), new Quaternion(0f, 0f, 0f, 1f)),
            new PositionAndRotation(new Vector3(598.74f, 1.32f, 682.76f), new Quaternion(0.01f, -0.49f, 0.01f, 0.87f)),
            new PositionAndRotation(new Vector3(414.61f, 8.3f, 585.28f), new Quaternion(-0.02f, -0.09f, 0.05f, 0.99f)),
            new PositionAndRotation(new Vector3(526.95f, 4.68f, 315.99f), new Quaternion(-0.02f, -0.08f, 0.02f, 1.00f)),
        };
        public static List<PositionAndRotation> positionsForEscapePodRift = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(1794.82f, 2.89f, 231.67f), new Quaternion(0f, -0.49f, 0.01f, 0.87f)),
            new PositionAndRotation(new Vector3(1804.98f, 2.6f, 10.68f), new Quaternion(0f, -0.61f, 0.03f, 0.79f)),
        };
        public static List<PositionAndRotation> positionsForEscapePodSandFalls = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(652.42f, 61.02f, 1649.57f), new Quaternion(0.01f, 0.07f, 0.01f, 1f)),
        };
        public static List<PositionAndRotation> positionsForEscapePodCrater = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(-52.08f, 179.37f, 1630.59f), new Quaternion(0.02f, -0.91f, 0.02f, 0.42f)),
        };
        public static List<PositionAndRotation> positionsForEscapePodWaterfall = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(-382.82f, 85.6f, 673.97f), new Quaternion(-0.03f, -1f, 0.05f, -0.04f)),
        };
        public static List<PositionAndRotation> positionsForEscapePodRandomOthers = new List<PositionAndRotation>()
        {
            new PositionAndRotation(new Vector3(1540.59f, 5.22f, 1055.06f), new Quaternion(0f, 0.07f, 0f, 1f)),
            new PositionAndRotation(new Vector3(998.5f, 20.66f, 46.3f), new Quaternion(-0.02f, -0.24f, -0.03f, 0.97f)),
            new PositionAndRotation(new Vector3(1252.72f, 16.39f, 135.39f), new Quaternion(0.01f, -0.67f, 0.0f, 0.75f)),
            new PositionAndRotation(new Vector3(815.36f, 40.73f, 1046.61f), new Quaternion(0.01f, 0.73f, 0.0f, 0.68f)),
            new PositionAndRotation(new Vector3(481.79f, 14.72f, -166.68f), new Quaternion(-0.02f, 0.62f, -0.01f, 0.79f)),
            new PositionAndRotation(new Vector3(1253.14f, 60.35f, 1838.91f), new Quaternion(0.0f, 0.25f, -0.01f, 0.97f)),
            new PositionAndRotation(new Vector3(640.64f, 152.8f, 2244.02f), new Quaternion(-0.01f, -0.90f, 0.02f, 0.43f)),
        };

        /// <summary>
        /// Project-relative asset folder with a trailing slash, so a scene name can be appended
        /// directly.
        /// </summary>
        public static string sectorScenesPath = "Assets/Scenes/Planets/Prime/Sectors/";
        public static string mainSceneName = "GameMainScene";

        /// <summary>
        /// Covers seven unit types; Energy has no entry, so indexing with it throws
        /// KeyNotFoundException while TryGetValue returns false.
        /// </summary>
        public static Dictionary<DataConfig.WorldUnitType, string> spaceGlobalMultipliersGroupIds = new Dictionary<DataConfig.WorldUnitType, string>()
        {
            { DataConfig.WorldUnitType.Oxygen, "SpaceMultiplierOxygen" },
            { DataConfig.WorldUnitType.Heat, "SpaceMultiplierHeat" },
            { DataConfig.WorldUnitType.Pressure, "SpaceMultiplierPressure" },
            { DataConfig.WorldUnitType.Plants, "SpaceMultiplierPlants" },
            { DataConfig.WorldUnitType.Insects, "SpaceMultiplierInsects" },
            { DataConfig.WorldUnitType.Animals, "SpaceMultiplierAnimals" },
            { DataConfig.WorldUnitType.Biomass, "SpaceMultiplierBiomass" },
        };
    }
}
