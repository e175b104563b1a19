/*
 * Holds the game's shared enumerations as nested types, so other code names them as DataConfig.X.
 * Each enum takes implicit integer values from zero in declaration order, so the first member is
 * also the value of any unassigned field of that type. Many enums put a Null member first so that
 * an unset field reads as no value. The other code in this document uses EffectOnPlayerType,
 * GameSettingMode and WorldUnitType directly.
 */
namespace SpaceCraft
{
    public class DataConfig
    {
        /// <summary>
        /// Wall and floor variants share one list, and WallNull is zero, so an unset subtype reads
        /// as WallNull rather than as a real panel.
        /// </summary>
        public enum BuildPanelSubType
        {
            WallNull, 
            WallPlain,
            WallCorridor, 
            WallGlass,
            WallDoor,
            FloorLight,
            FloorGlass,
            FloorPlain,
            FloorLab,
            WallLab,
            FloorNoLight,
            WallInside
        };
        
        public enum BuildPanelType
        {
            Null, 
            Wall,
            Floor
        };
        
        /// <summary>
        /// This enum has no Null member, so an unset action field defaults to Action.
        /// </summary>
        public enum ControllerActions
        {
            Action,
            Consume,
            Drop
        };
        
        /// <summary>
        /// Null is zero, so a default value means no crafting place is set.
        /// </summary>
        public enum CraftableIn
        {
            Null,
            CraftStationT1,
            CraftStationT2,
            CraftStationT3,
            CraftRocket,
            CraftBioLab,
            CraftGeneticT1,
            CraftIncubatorT1,
            CraftDroneT1,
            CraftOvenT1
        };

        /// <summary>
        /// EffectOnPlayer.GetEffectType returns one of these, and an asset whose type was never
        /// picked reports Null.
        /// </summary>
        public enum EffectOnPlayerType
        {
            Null,
            ReduceOxygenConsumption,
            ReduceWaterConsumption,
            IncreaseSpeed
        };
        
        /// <summary>
        /// The trailing number comments match the implicit values only while no member is inserted
        /// above them.
        /// </summary>
        public enum EquipableType
        {
            Null,
            OxygenTank,//1
            BackpackIncrease,
            EquipmentIncrease,
            MultiToolLight, //4
            MultiToolDeconstruct, //5
            MultiToolBuild, //6
            MultiToolMineSpeed, //7
            BootsSpeed,
            CompassHUD,
            Jetpack,
            AirFilter,
            MultiToolCleanConstruction,
            MapChip
        };

        /// <summary>
        /// This enum has no Null member, so Standard is the default.
        /// </summary>
        public enum GameSettingStartLocation
        {
            Standard,
            Waterfall,
            Crater,
            GrandRift,
            SandFalls,
            Anywhere
        };
        /// <summary>
        /// SavedDataHandler.GetSavedDataInfosMode returns one of these for a save.
        /// </summary>
        public enum GameSettingMode {
            Chill,
            Standard,
            Intense,
            Hardcore,
            Creative,
            Custom
        }
        public enum GameSettingDyingConsequences 
        {
            NoConsequences,
            DropSomeItems,
            DropAllItems,
            DeleteSaveFile
        }
        
        public enum GroupCategory {
            Null, BaseBuilding, Machines, Screens, Furnitures, Misc,Biomass};
        
        /// <summary>
        /// This enum has no Null member, so its zero value is IsInsideLivable.
        /// </summary>
        public enum HomemadeTag
        {
            IsInsideLivable,
            ConstructibleCollisionDetector,
            SurfaceWall,
            SurfaceFloor,
            SurfaceTerrain,
            SurfaceGrid,
            SurfaceTopContainer,
            IgnoreCollisionForConstraintNotColling,
            IsUnderWater,
            IsUnderTerrain,
            ShouldNotRainHere,
            IsTouchingWater,
            SurfaceWater,
            DisableConstruction,
            NoFlyZone,
            StopCameraShaking,
            Respawn
        }
        
        public enum ItemCategory { 
            Null, 
            Equipment,
            SeedPlant,
            SeedVegetable,
            FusionEnergy,
            SeedTree,
            Larvae,
            WardenKey,
            Fuse
        };
        /// <summary>
        /// Null comes first here, as in ItemCategory, so an item with no subcategory reads as zero
        /// in both.
        /// </summary>
        public enum ItemSubCategory
        {
            Null,
            LarvaeButterfly,
            LarvaeBee,
            LarvaeFirefly,
            EggFish,
            EggAmphibian,
            FuseEnergy,
            FuseProduction,
            FuseHeat,
            FuseOxygen,
            FusePressure,
            FusePlants
        }
        public enum LogisticDisplayType
        {
            Display,
            AlwaysHide,
            HideIfNoneInWorldObjects
        }
        public enum MessageType
        {
            FromOuterSpace, 
            FromWorld
        };
        public enum MultiToolState
        {
            Null,
            Deconstruct,
            Build
        };
        
        /// <summary>
        /// The identifiers are lower case and keep this spelling; tier1 is zero.
        /// </summary>
        public enum OreVeinIdentifer {tier1, tier2, fish1};
        
        public enum PlayMode {Free, Classic, FreeLimited};
        
        public enum SnapsIdentifier{
            StairsUp,
            StairsDown,
            Foundation,
            UnderPod
        };
        
        public enum TradeCategory {
            Null, tier1
        };
        
        public enum UiInformationsType
        {
            Null,
            DropOnFloor,
            InInventory,
            OutInventory,
            Tutorial
        }

        public enum UiSettingType
        {
            Null,
            AutoDestroy,
            AutoLaunchTradeRocket
        }
        
        /// <summary>
        /// Each number comment equals the member's implicit value, so adding a member anywhere but
        /// at the end makes all later comments wrong.
        /// </summary>
        public enum UiType
        {
            Null,
            Construction, //1
            Equipment, //2
            Container, //3
            Craft, //4
            Feedback, //5
            Options, //6
            Blueprints, //7
            ColorPicker, //8
            Energy, //9
            Pause, //10
            Reader, //11
            TextInput, //12
            Messages, //13
            Biodome, //14
            Balancing, //15
            Map, //16
            Genetics, //17
            Rockets, //18
            Teleporter, //19
            DevBranch, //20
            GroupSelector,//21
            NewUpdate, //22
            Logistics,//23
            Trade//24
        };
        
        public enum UsableType
        {
            Null,
            Eatable, //1
            Breathable, //2
            Drinkable,//3
            AquireTokens//4
        };
        /// <summary>
        /// SavedDataHandler reads Terraformation from a save summary, and it writes Oxygen, Heat,
        /// Pressure, Plants, Insects and Animals to the world state.
        /// </summary>
        public enum WorldUnitType
        {
            Null,
            Oxygen,//1
            Energy,
            Heat,
            Pressure,
            Terraformation, //5
            Biomass,
            Plants,
            Insects,
            Animals
        };
    }
}
