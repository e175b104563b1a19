/*
 * Builds in code the prefab of every catalogue entry, plus the asteroid, asteroid rock and panel
 * visuals the data refers to, and registers each under a path starting with Prefabs/.
 * RegisterPrefabs is the single entry point. It passes each id and a builder function to Register,
 * registers the panel visual of every BuildPanelSubType, and then runs SetDataReferences. That
 * last step reads groups and a stage from GameData and writes them into components of prefabs
 * already registered. The builders share small helpers. Plain adds a component whose serialized
 * lists and strings start empty, so later code can add to them. Constructible gives a building its
 * world object, colliders, ghost constraints and deconstruction child. GetPrefab, GetPanelVisuals
 * and GetPanelGroups read back what was registered, the last two in enum order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The prefab of each catalogue entry (src/Resources/Groups), built in code as the editor would have saved it and
    /// registered under Prefabs/&lt;group id&gt;, which is the associatedGameObject path the groups name. Also the
    /// prefabs the data refers to besides the groups: Prefabs/Asteroid, Prefabs/AsteroidRock and the panel visuals
    /// Prefabs/Panels/&lt;BuildPanelSubType&gt; (for PanelsResources). Register them before anything loads the data.
    /// </summary>
    public static class Catalogue
    {
        /// <summary>
        /// Every registration key and every lookup starts with this prefix, so the builder
        /// registered as "Iron" is found at "Prefabs/Iron".
        /// </summary>
        public const string prefabsFolder = "Prefabs/";
        /// <summary>
        /// Panel visuals sit one level deeper than the catalogue entries and are keyed by the sub
        /// type's enum name.
        /// </summary>
        public const string panelsFolder = "Prefabs/Panels/";

        /// <summary>
        /// The three ground tags a constructible may stand on. AddRange copies them into each
        /// ConstraintOnSurfaces' own list, so this list itself is never handed to a component.
        /// </summary>
        private static readonly List<DataConfig.HomemadeTag> groundSurfaces = new List<DataConfig.HomemadeTag>
        {
            DataConfig.HomemadeTag.SurfaceTerrain,
            DataConfig.HomemadeTag.SurfaceFloor,
            DataConfig.HomemadeTag.SurfaceGrid
        };

        /// <summary>
        /// Static, so once set it stays set for as long as the class is loaded.
        /// </summary>
        private static bool registered;

        /// <summary>
        /// Builds and registers every prefab, then fills the fields that point at catalogue data (which loads it, the
        /// prefabs being known by then). Runs once.
        /// </summary>
        public static void RegisterPrefabs()
        {
            // The flag is set before any builder runs. A second call, even one made while a
            // builder is running, therefore returns at once, and no path is registered twice.
            if (registered) { return; }
            registered = true;

            foreach (string id in new[] { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium", "Ice", "Uranium", "Iridium", "Osmium", "Zeolite", "PulsarQuartz" })
            {
                // Each foreach pass has its own id variable, so every lambda builds the ore it was
                // registered for: the one under "Prefabs/Cobalt" builds a root named "Cobalt".
                Register(id, () => Ore(id));
            }
            foreach (string id in new[] { "Alloy", "Circuit", "UraniumRod", "FuseProduction1", "WaterBottle1", "OxygenCapsule1", "Vegetable1", "TokenCard",
                "Backpack1", "Backpack2", "OxygenTank1", "OxygenTank2", "EquipmentIncrease1", "MultiToolLight1", "MultiToolDeconstruct1", "MultiToolBuild1",
                "MultiToolMineSpeed1", "BootsSpeed1", "CompassChip", "Jetpack1", "AirFilter1", "MapChip", "WaterFilter1", "BlueprintT1", "Larvae1", "Larvae2" })
            {
                // Plain items share one shape. The second argument only names the mesh child:
                // "Model" here, "PlantModel" for the seeds below.
                Register(id, () => Item(id, "Model"));
            }
            foreach (string id in new[] { "SeedPlant1", "GoldenSeed", "SeedVegetable1", "SeedTree1" })
            {
                // Seeds differ from other items only in their mesh child's name, "PlantModel".
                Register(id, () => Item(id, "PlantModel"));
            }
            foreach (string id in new[] { "FishEgg1", "AmphibianEgg1", "VegetableSoup1" })
            {
                Register(id, () => Item(id, "Model"));
            }
            foreach (string id in new[] { "RocketOxygen1", "RocketHeat1", "RocketPressure1", "RocketPlants1", "RocketInsects1", "RocketMap1" })
            {
                // The rockets share one builder and differ only in their id, which is also the
                // root's name.
                Register(id, () => Rocket(id));
            }
            foreach (string id in new[] { "RocketMap2", "RocketMap3", "RocketMap4" })
            {
                Register(id, () => Rocket(id));
            }
            Register("Butterfly1", Butterfly);
            Register("Drone1", Drone);
            Register("Canister", Canister);
            foreach (DataConfig.WorldUnitType unit in new[] { DataConfig.WorldUnitType.Oxygen, DataConfig.WorldUnitType.Heat, DataConfig.WorldUnitType.Pressure,
                DataConfig.WorldUnitType.Plants, DataConfig.WorldUnitType.Insects, DataConfig.WorldUnitType.Animals, DataConfig.WorldUnitType.Biomass })
            {
                // Concatenating an enum uses its member name. Oxygen registers
                // "SpaceMultiplierOxygen", a root of that name whose multiplier targets
                // WorldUnitType.Oxygen. One such prefab is made for each of the seven listed
                // units.
                Register("SpaceMultiplier" + unit, () => SpaceMultiplier("SpaceMultiplier" + unit, unit));
            }

            Register("EscapePod", EscapePod);
            Register("Pod", Habitat);
            Register("Door", Door);
            Register("Container1", Container);
            Register("Destructor1", Destructor);
            // Both station tiers share CraftStation and differ only in the craftable list they
            // offer and their title key.
            Register("CraftStation1", () => CraftStation("CraftStation1", DataConfig.CraftableIn.CraftStationT1, "Craft_Title_Station1"));
            Register("CraftStation2", () => CraftStation("CraftStation2", DataConfig.CraftableIn.CraftStationT2, "Craft_Title_Station2"));
            // Generators pass false and get no RequireEnergy. The vector is the footprint and
            // height that Constructible sizes the colliders and model from.
            Register("WindTurbine1", () => Machine("WindTurbine1", new Vector3(1.5f, 5f, 1.5f), false));
            Register("SolarPanel1", () => Machine("SolarPanel1", new Vector3(3f, 1.5f, 2f), false));
            Register("NuclearReactor1", () => Machine("NuclearReactor1", new Vector3(4f, 4f, 4f), false));
            foreach (string id in new[] { "Heater1", "Drill1", "Vegetube1" })
            {
                // These consumers share a 1.5 x 2 x 1.5 size and get RequireEnergy. The tier-2
                // loop below builds the same machines at 2.5 x 3 x 2.5.
                Register(id, () => Machine(id, new Vector3(1.5f, 2f, 1.5f), true));
            }
            foreach (string id in new[] { "Heater2", "Drill2", "Vegetube2" })
            {
                Register(id, () => Machine(id, new Vector3(2.5f, 3f, 2.5f), true));
            }
            // Grower1 accepts plant seeds and feeds the Plants unit. FoodGrower1 accepts vegetable
            // seeds and spawns what it grows; see Grower.
            Register("Grower1", () => Grower("Grower1", false, DataConfig.ItemCategory.SeedPlant));
            Register("FoodGrower1", () => Grower("FoodGrower1", true, DataConfig.ItemCategory.SeedVegetable));
            Register("TreeSpreader1", TreeSpreader);
            Register("ButterflyFarm1", ButterflyFarm);
            Register("FishFarm1", FishFarm);
            Register("OreExtractor1", OreExtractor);
            Register("AutoCrafter1", AutoCrafter);
            Register("Optimizer1", Optimizer);
            Register("Converter1", Converter);
            Register("Recycler1", Recycler);
            Register("DroneStation1", DroneStation);
            Register("LaunchPlatform", LaunchPlatform);
            Register("TradePlatform1", TradePlatform);
            Register("Beacon1", Beacon);
            Register("Teleporter1", Teleporter);
            Register("ScreenTerraformation", ScreenTerraformation);
            // ScreenUnlockables and Antenna1 are the same free-standing screen and differ only in
            // the window they open.
            Register("ScreenUnlockables", () => Screen("ScreenUnlockables", DataConfig.UiType.Blueprints));
            Register("ScreenTerraStage", ScreenTerraStage);
            Register("Antenna1", () => Screen("Antenna1", DataConfig.UiType.Messages));
            // The three genetics machines share RecipeConverter and differ only in size and in the
            // CraftableIn their window works in.
            Register("DNAManipulator", () => RecipeConverter("DNAManipulator", new Vector3(2f, 2f, 1.5f), DataConfig.CraftableIn.CraftGeneticT1));
            Register("Incubator1", () => RecipeConverter("Incubator1", new Vector3(1.5f, 1.5f, 1.5f), DataConfig.CraftableIn.CraftIncubatorT1));
            Register("Oven1", () => RecipeConverter("Oven1", new Vector3(1.5f, 1.5f, 1.5f), DataConfig.CraftableIn.CraftOvenT1));
            Register("Floater1", Floater);

            // AsteroidRock is registered before Asteroid, whose builder fetches it through
            // GetPrefab to fill its debris list.
            Register("AsteroidRock", AsteroidRock);
            Register("Asteroid", Asteroid);
            // Enum.GetValues returns the members sorted by their values. GetPanelVisuals and
            // GetPanelGroups use the same order, so index i means the same sub type in every list.
            foreach (DataConfig.BuildPanelSubType subType in Enum.GetValues(typeof(DataConfig.BuildPanelSubType)))
            {
                // Copied to a local that the lambda captures, so each builder makes the visual of
                // its own sub type.
                DataConfig.BuildPanelSubType panelSubType = subType;
                // Registered directly rather than through Register, which only prefixes
                // "Prefabs/". The key here is, for example, "Prefabs/Panels/WallDoor", and the
                // root is named "PanelWallDoor".
                Resources.RegisterPrefab(panelsFolder + panelSubType, SceneBuilder.Prefab(panelsFolder + panelSubType, () => PanelVisual(panelSubType)));
            }

            // Runs last because it fetches prefabs registered above, such as Butterfly1,
            // OreExtractor1 and Asteroid, and fills their components.
            SetDataReferences();
        }

        /// <summary>The registered prefab of a catalogue entry or other path under Prefabs/.</summary>
        public static GameObject GetPrefab(string _id)
        {
            // Adds the same prefix Register used, so GetPrefab("Asteroid") loads what
            // Register("Asteroid", ...) stored.
            return Resources.Load<GameObject>(prefabsFolder + _id);
        }

        /// <summary>The panel visuals in the order of DataConfig.BuildPanelSubType, as PanelsResources lists them.</summary>
        public static List<GameObject> GetPanelVisuals()
        {
            List<GameObject> visuals = new List<GameObject>();
            // One entry per enum member, loaded from the key RegisterPrefabs used. WallNull's
            // entry is its empty root object.
            foreach (DataConfig.BuildPanelSubType subType in Enum.GetValues(typeof(DataConfig.BuildPanelSubType)))
            {
                visuals.Add(Resources.Load<GameObject>(panelsFolder + subType));
            }
            return visuals;
        }

        /// <summary>
        /// The group built by each panel sub type, in the same order (PanelsResources.panelsGroupItems): a door for
        /// WallDoor, none for the others.
        /// </summary>
        public static List<GroupDataConstructible> GetPanelGroups()
        {
            List<GroupDataConstructible> groups = new List<GroupDataConstructible>();
            foreach (DataConfig.BuildPanelSubType subType in Enum.GetValues(typeof(DataConfig.BuildPanelSubType)))
            {
                // Only WallDoor gets a group. The cast requires the "Door" group to be a
                // GroupDataConstructible, and GameData.Group is called once for each WallDoor
                // member.
                groups.Add(subType == DataConfig.BuildPanelSubType.WallDoor ? (GroupDataConstructible)GameData.Group("Door") : null);
            }
            return groups;
        }

        private static void Register(string _id, Func<GameObject> _make)
        {
            // The same string serves as the registration key and as the path handed to
            // SceneBuilder.Prefab.
            Resources.RegisterPrefab(prefabsFolder + _id, SceneBuilder.Prefab(prefabsFolder + _id, _make));
        }

        // ---- Fields pointing at catalogue data, set once every prefab is known ----

        private static void SetDataReferences()
        {
            GroupData butterfly = GameData.Group("Butterfly1");
            // The butterfly prefab is given its own group here, because the group could only be
            // read once every prefab was known.
            GetPrefab("Butterfly1").GetComponent<FlockChildInsect>().flockGroup = butterfly;

            // The extractor's base list gets the six common ores in this order.
            MachineGenerator generator = GetPrefab("OreExtractor1").GetComponent<MachineGenerator>();
            foreach (string id in new[] { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium" })
            {
                generator.groupDatas.Add(GameData.Group(id));
            }
            // A second list of Iridium and Uranium, kept apart from the base list and paired with
            // the terraStage set below.
            generator.groupDatasTerraStage.Add(GameData.Group("Iridium"));
            generator.groupDatasTerraStage.Add(GameData.Group("Uranium"));
            generator.terraStage = GameData.Stage("Clouds");

            // Passing true also searches inactive children. On Converter1 the selector sits on the
            // "Selector" child, not the root.
            ActionGroupSelector converterSelector = GetPrefab("Converter1").GetComponentInChildren<ActionGroupSelector>(true);
            foreach (string id in new[] { "Iridium", "Osmium", "Uranium", "Zeolite" })
            {
                converterSelector.oreList.Add(GameData.Group(id));
            }

            // These are the same twelve ids as the ore registration at the top of RegisterPrefabs.
            // Each needs an ore prefab registered there, since its WorldObjectFromScene is fetched
            // from it.
            foreach (string id in new[] { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium", "Ice", "Uranium", "Iridium", "Osmium", "Zeolite", "PulsarQuartz" })
            {
                // The field is set by its name "groupData" through SceneBuilder.Set rather than by
                // direct assignment.
                SceneBuilder.Set(GetPrefab(id).GetComponent<WorldObjectFromScene>(), "groupData", GameData.Group(id));
            }

            // Drone1 is the only group added to the station's drone list.
            GetPrefab("DroneStation1").GetComponent<MachineDroneStation>().droneGroupsData.Add(GameData.Group("Drone1"));

            Asteroid asteroid = GetPrefab("Asteroid").GetComponent<Asteroid>();
            foreach (string id in new[] { "Iron", "Cobalt", "Titanium", "Iridium" })
            {
                // Each group is cast to GroupDataItem, so these four ids must name item groups.
                asteroid.groupsSelected.Add((GroupDataItem)GameData.Group(id));
            }
        }

        // ---- Building blocks ----

        /// <summary>Adds a component with its serialized lists and strings empty and its references unset, as a prefab saves it.</summary>
        private static T Plain<T>(GameObject _go) where T : Component
        {
            // The component is added first, so the field initializers of T have already run. The
            // loop below only fills what they left null.
            T component = _go.AddComponent<T>();
            // Walks from T up through its base classes while they stay in T's assembly, so base
            // types from other assemblies, such as Unity's Component, are left alone. DeclaredOnly
            // makes each level report just its own fields, private ones included.
            for (Type t = typeof(T); t != null && t.Assembly == typeof(T).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A field counts as serialized if it is public or is marked [SerializeField].
                    // No other field is touched.
                    bool serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
                    // Readonly fields are skipped, and so is any field already non-null.
                    // Value-type fields always box to a non-null object, so numbers, bools and
                    // enums keep their defaults.
                    if (!serialized || field.IsInitOnly || field.GetValue(component) != null) { continue; }
                    Type type = field.FieldType;
                    // Example: a null public List<GroupData> becomes an empty list, which lets
                    // builders and SetDataReferences call Add on it right after Plain. Fields of
                    // other reference types, such as GameObject or AudioSource, stay null until a
                    // builder sets them.
                    if (type == typeof(string))
                    {
                        field.SetValue(component, "");
                    }
                    else if (type.IsArray)
                    {
                        // An empty array of the field's own element type.
                        field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // Any closed List<> type has a parameterless constructor, so Activator
                        // makes an empty list of the right element type.
                        field.SetValue(component, Activator.CreateInstance(type));
                    }
                }
            }
            return component;
        }

        private static GameObject Child(GameObject _parent, string _name, Vector3 _localPosition)
        {
            // SceneBuilder.Go creates the object under _parent, so the position set next is in the
            // parent's space.
            GameObject go = SceneBuilder.Go(_name, _parent);
            go.transform.localPosition = _localPosition;
            return go;
        }

        private static BoxCollider Box(GameObject _go, Vector3 _size, Vector3 _center, bool _isTrigger = false)
        {
            // Size and centre are in the object's local space. Unless _isTrigger is passed, the
            // box is solid.
            BoxCollider box = _go.AddComponent<BoxCollider>();
            box.size = _size;
            box.center = _center;
            box.isTrigger = _isTrigger;
            return box;
        }

        /// <summary>A renderer placeholder whose mesh has the given size, its base at the object's origin.</summary>
        private static GameObject Model(GameObject _parent, string _name, Vector3 _size, Vector3 _position)
        {
            // The model sits at _position in the parent's space. The mesh itself is placed by its
            // bounds below.
            GameObject model = Child(_parent, _name, _position);
            Mesh mesh = new Mesh();
            mesh.name = _parent.name + _name;
            // The mesh has no vertices, only bounds centred half its height up, so its base is at
            // the object's origin: a size of (1.2, 1.2, 1.2) spans y 0 to 1.2. Each call makes a
            // new Mesh, named parent plus child, for example "Container1Model".
            mesh.bounds = new Bounds(new Vector3(0f, _size.y / 2f, 0f), _size);
            model.AddComponent<MeshFilter>().sharedMesh = mesh;
            model.AddComponent<MeshRenderer>();
            return model;
        }

        /// <summary>The root's "Model", given the material whose name WorldObjectColor looks for (its materialIdentifier).</summary>
        private static GameObject Colorized(GameObject _root)
        {
            // Requires a direct child named exactly "Model", which Constructible creates.
            // Transform.Find returns null otherwise, and reading .gameObject then throws.
            GameObject model = _root.transform.Find("Model").gameObject;
            // Replaces every material slot with the single material loaded from
            // "Art/WorldObjectColorize", the name Container gives as its materialIdentifier.
            model.GetComponent<MeshRenderer>().sharedMaterials = new[] { Resources.Load<Material>("Art/WorldObjectColorize") };
            return model;
        }

        private static void SetLayer(GameObject _go, string _layerName)
        {
            // The layer is looked up by name each time, from the GameConfig names the callers
            // pass.
            _go.layer = LayerMask.NameToLayer(_layerName);
        }

        private static HomemadeTag Tag(GameObject _go, DataConfig.HomemadeTag _tag)
        {
            // The tag is a component rather than Unity's tag field, so an object is recognised by
            // its HomemadeTag value: floors, livable zones, respawn points, collision detectors.
            HomemadeTag homemadeTag = _go.AddComponent<HomemadeTag>();
            homemadeTag.homemadeTag = _tag;
            return homemadeTag;
        }

        /// <summary>An invisible trigger that raycasts pass through (livable zones, respawn points, areas).</summary>
        private static GameObject Zone(GameObject _parent, string _name, Vector3 _size, Vector3 _center)
        {
            // The zone object sits at the parent's origin, and only its collider is offset by
            // _center.
            GameObject zone = Child(_parent, _name, Vector3.zero);
            Box(zone, _size, _center, true);
            SetLayer(zone, GameConfig.layerIgnoreRaycast);
            return zone;
        }

        private static Canvas WorldCanvas(GameObject _parent, Vector3 _localPosition)
        {
            // The canvas is created by SceneBuilder and then moved. The method returns the Canvas
            // component it carries.
            GameObject canvasGo = SceneBuilder.Canvas("Canvas", _parent);
            canvasGo.transform.localPosition = _localPosition;
            return canvasGo.GetComponent<Canvas>();
        }

        private static TextMeshProUGUI Text(GameObject _parent, string _name, string _text)
        {
            // The text goes on its own child. The builders pass "..." or "" as the starting
            // string.
            TextMeshProUGUI text = SceneBuilder.Go(_name, _parent).AddComponent<TextMeshProUGUI>();
            text.text = _text;
            return text;
        }

        /// <summary>
        /// What every constructible has: its world object, its main collider on the root (what the player aims at and
        /// what ActionnableShowInfos is added to), the ghost's constraints, a collider on the deconstruction layer for
        /// the multitool in deconstruct mode, and the box the ghost must keep free.
        /// </summary>
        private static GameObject Constructible(string _id, Vector3 _size, bool _onSurfaces = true, bool _rootCollider = true)
        {
            // The root is named after the id, matching the key it is registered under.
            GameObject root = new GameObject(_id);
            Plain<WorldObjectAssociated>(root);
            if (_rootCollider)
            {
                // The root box spans from the base to the top like the model, because its centre
                // is half the height up. It is skipped for buildings whose separate parts take the
                // aim.
                Box(root, _size, new Vector3(0f, _size.y / 2f, 0f));
            }
            Model(root, "Model", _size, Vector3.zero);
            if (_onSurfaces)
            {
                ConstraintOnSurfaces onSurfaces = Plain<ConstraintOnSurfaces>(root);
                // The three ground tags are copied into this constraint's own list.
                onSurfaces.allowedTaggedSurfaces.AddRange(groundSurfaces);
            }
            ConstraintNotColliding notColliding = Plain<ConstraintNotColliding>(root);
            // The ghost may overlap terrain but not minables or water. Floater later turns the
            // water check off.
            notColliding.collideWithTerrain = false;
            notColliding.collideWithMinables = true;
            notColliding.collideWithWater = true;
            GameObject detector = Child(root, "CollisionDetector", Vector3.zero);
            // The box is 90 % as wide and deep as the building, y - 0.3 tall but at least 0.2, and
            // centred at y/2 + 0.1. For any height of 0.5 or more its bottom is 0.25 above the
            // base and its top 0.05 below the top. A 1.2 cube gives 1.08 x 0.9 x 1.08 spanning y
            // 0.25 to 1.15. The 0.5-high platforms get a box 0.2 tall spanning y 0.25 to 0.45.
            Box(detector, new Vector3(_size.x * 0.9f, Mathf.Max(0.2f, _size.y - 0.3f), _size.z * 0.9f), new Vector3(0f, _size.y / 2f + 0.1f, 0f), true);
            // On the ignore-raycast layer, so the aim passes through this trigger.
            SetLayer(detector, GameConfig.layerIgnoreRaycast);
            Tag(detector, DataConfig.HomemadeTag.ConstructibleCollisionDetector);
            // Same size and centre as the root box, but on its own child and layer. It therefore
            // exists even when _rootCollider is false.
            Deconstructible(root, _size, new Vector3(0f, _size.y / 2f, 0f));
            return root;
        }

        private static ActionDeconstructible Deconstructible(GameObject _root, Vector3 _size, Vector3 _center)
        {
            // A child at the root's origin. Its collider alone carries the deconstruction layer,
            // so the root's own collider stays on its default layer.
            GameObject deconstruct = Child(_root, "Deconstruct", Vector3.zero);
            Box(deconstruct, _size, _center);
            SetLayer(deconstruct, GameConfig.layerDeconstructionName);
            ActionDeconstructible deconstructible = Plain<ActionDeconstructible>(deconstruct);
            // Points back at _root, the building the child belongs to. For Habitat that is the
            // module, although the box is only a floor slab.
            deconstructible.gameObjectRoot = _root;
            // Every deconstructible built here gets the same time, 1, and the same level, 1.
            deconstructible.deconstructTime = 1f;
            deconstructible.levelRequiredToDeconstruct = 1;
            return deconstructible;
        }

        private static RequireEnergy Energy(GameObject _root)
        {
            RequireEnergy requireEnergy = Plain<RequireEnergy>(_root);
            // Every energy consumer built here shares the same distance, 30.
            requireEnergy.disableIfPlayerIsFurtherThan = 30f;
            return requireEnergy;
        }

        /// <summary>The container part: the inventory (made by WorldObjectsHandler from the group's size) and the action opening it.</summary>
        private static ActionOpenable Openable(GameObject _host, DataConfig.UiType _uiType = DataConfig.UiType.Container)
        {
            ActionOpenable openable = Plain<ActionOpenable>(_host);
            // Callers leave the default Container window, except RecipeConverter, which passes
            // Genetics.
            openable.uiType = _uiType;
            return openable;
        }

        private static void AuthorizedCategories(GameObject _root, params DataConfig.ItemCategory[] _categories)
        {
            InventoryAuthorizedGroups authorized = Plain<InventoryAuthorizedGroups>(_root);
            // The category list is reached by its field name through SceneBuilder.Get and appended
            // to. Plain has already made it an empty list if it was serialized and null.
            SceneBuilder.Get<List<DataConfig.ItemCategory>>(authorized, "authorizedItemCategories").AddRange(_categories);
        }

        private static ActionOpenUi OpenUi(GameObject _host, DataConfig.UiType _uiType)
        {
            ActionOpenUi openUi = Plain<ActionOpenUi>(_host);
            // The window type is set by its field name "uiType" through SceneBuilder.Set.
            SceneBuilder.Set(openUi, "uiType", _uiType);
            return openUi;
        }

        /// <summary>A child with its own collider for a second action on the same building.</summary>
        private static GameObject Button(GameObject _root, string _name, Vector3 _size, Vector3 _position)
        {
            GameObject button = Child(_root, _name, _position);
            // The collider is centred on the button's origin.
            Box(button, _size, Vector3.zero);
            // The model is moved down half its height, and its bounds start at its base, so both
            // end up centred on the same point. A button 0.2 high placed at y 1.0 spans 0.9 to
            // 1.1.
            Model(button, "Model", _size, new Vector3(0f, -_size.y / 2f, 0f));
            return button;
        }

        /// <summary>A sound source under the root that plays its clip only when an action asks for it.</summary>
        private static AudioSource ActionSound(GameObject _root, string _name, string _clip)
        {
            // Each sound gets its own child, named by the caller, at the root's origin.
            AudioSource sound = Child(_root, _name, Vector3.zero).AddComponent<AudioSource>();
            sound.clip = Resources.Load<AudioClip>(_clip);
            // Off, so building or spawning the prefab does not play the clip.
            sound.playOnAwake = false;
            return sound;
        }

        /// <summary>
        /// Shows the range sphere, centred on the machine's root, while the aimed part (_host) is aimed at or the machine
        /// is a ghost. The sphere has no collider (it would catch the aim ray) and does not glow on hover.
        /// </summary>
        private static void ShowRange(GameObject _host, GameObject _root, float _range)
        {
            // The actionnable goes on _host, the part that is aimed at. The sphere goes under
            // _root. On AutoCrafter the range therefore shows when the Selector is aimed at, while
            // staying centred on the machine.
            ActionnableShowRange showRange = Plain<ActionnableShowRange>(_host);
            showRange.range = _range;
            GameObject sphere = Child(_root, "RangeViewer", Vector3.zero);
            Mesh mesh = new Mesh();
            mesh.name = "RangeSphere";
            // A unit cube of bounds centred on the root, unlike Model's meshes, whose base is at
            // the origin.
            mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
            sphere.AddComponent<MeshFilter>().sharedMesh = mesh;
            sphere.AddComponent<MeshRenderer>();
            sphere.AddComponent<ActionnableDoNotHover>();
            // The RangeViewer on the sphere is what ActionnableShowRange is given to drive.
            showRange.rangeViewer = sphere.AddComponent<RangeViewer>();
        }

        private static GameObject CraftSpawn(GameObject _parent, Vector3 _position, Vector3 _size)
        {
            // A Model child named "CraftSpawn". Its base sits at _position, so the pad's top face
            // is that point plus its small height.
            return Model(_parent, "CraftSpawn", _size, _position);
        }

        // ---- Items ----

        private static GameObject Item(string _id, string _modelName)
        {
            GameObject root = new GameObject(_id);
            Plain<WorldObjectAssociated>(root);
            // Half-metre cube whose box centre of 0.25 puts its base at the origin, matching the
            // model's bounds.
            Box(root, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0f, 0.25f, 0f));
            Model(root, _modelName, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero);
            // Every item can be grabbed and shows its name when hovered.
            Plain<ActionGrabable>(root).showNameOnHover = true;
            return root;
        }

        private static GameObject Ore(string _id)
        {
            GameObject root = new GameObject(_id);
            Plain<WorldObjectAssociated>(root);
            // Ore boxes are 0.7 x 0.6 x 0.7, also based at the origin.
            Box(root, new Vector3(0.7f, 0.6f, 0.7f), new Vector3(0f, 0.3f, 0f));
            Model(root, "Model", new Vector3(0.7f, 0.6f, 0.7f), Vector3.zero);
            Plain<ActionMinable>(root);
            // Links itself to a new world object when first aimed at (an asteroid's resources); its group is set with the data.
            Plain<WorldObjectFromScene>(root);
            return root;
        }

        private static GameObject Rocket(string _id)
        {
            GameObject root = new GameObject(_id);
            Plain<WorldObjectAssociated>(root);
            Box(root, new Vector3(1.5f, 6f, 1.5f), new Vector3(0f, 3f, 0f));
            // Rockets are 6 high. The box centre at 3 puts the base on the ground.
            Model(root, "Model", new Vector3(1.5f, 6f, 1.5f), Vector3.zero);
            Plain<MachineRocket>(root);
            return root;
        }

        private static GameObject Butterfly()
        {
            GameObject root = new GameObject("Butterfly1");
            Plain<WorldObjectAssociated>(root);
            // The butterfly has no collider, and its only parts are the flat model, with an
            // Animator, and the flock child.
            GameObject model = Model(root, "Model", new Vector3(0.2f, 0.05f, 0.2f), Vector3.zero);
            model.AddComponent<Animator>();
            FlockChildInsect insect = Plain<FlockChildInsect>(root);
            insect.speed = 1.5f;
            insect.rotationSpeed = 2f;
            // flockGroup is filled later, in SetDataReferences.
            insect.shouldLand = false;
            return root;
        }

        private static GameObject Drone()
        {
            GameObject root = new GameObject("Drone1");
            Plain<WorldObjectAssociated>(root);
            Plain<InventoryAssociated>(root);
            // A trigger box, so the drone does not physically block whatever it overlaps.
            Box(root, new Vector3(0.8f, 0.4f, 0.8f), new Vector3(0f, 0.2f, 0f), true);
            Plain<DroneColliding>(root);
            GameObject model = Model(root, "Model", new Vector3(0.8f, 0.4f, 0.8f), Vector3.zero);
            // The model bobs above the ground, looking down from behind the drone; the drone's own path stays as Drone steers it.
            DroneUpDown upDown = Plain<DroneUpDown>(model);
            // Half a metre behind the model's centre, on the model, so it moves with the bob.
            upDown.raycastStart = Child(model, "RaycastStart", new Vector3(0f, 0f, -0.5f));
            upDown.amplitude = 0.15f;
            upDown.amplituedChangeSpeed = 0.3f;
            // The resting height of 3 lies between the minimum of 1.5 and the maximum of 6.
            upDown.heighFromFloor = 3f;
            upDown.maxHeighFromFloor = 6f;
            upDown.minHeighFromFloor = 1.5f;
            Drone drone = Plain<Drone>(root);
            drone.distanceMinToTarget = 3f;
            drone.forwardSpeed = 8f;
            drone.rotationSpeed = 3f;
            drone.forwardSpeedIntervalModifier = 2f;
            // One metre above the root, and never highlighted on hover.
            drone.marker = Child(root, "Marker", new Vector3(0f, 1f, 0f));
            drone.marker.AddComponent<ActionnableDoNotHover>();
            return root;
        }

        private static GameObject Canister()
        {
            GameObject root = new GameObject("Canister");
            Plain<WorldObjectAssociated>(root);
            Plain<InventoryAssociated>(root);
            Box(root, new Vector3(0.6f, 0.9f, 0.6f), new Vector3(0f, 0.45f, 0f));
            Model(root, "Model", new Vector3(0.6f, 0.9f, 0.6f), Vector3.zero);
            // Opens in the default Container window, like the container buildings.
            Openable(root);
            return root;
        }

        /// <summary>Where the rockets sent to space are kept (at GameConfig.spaceLocation): its inventory multiplies a unit.</summary>
        private static GameObject SpaceMultiplier(string _id, DataConfig.WorldUnitType _unit)
        {
            GameObject root = new GameObject(_id);
            Plain<WorldObjectAssociated>(root);
            Plain<InventoryAssociated>(root);
            // It has no collider or model. Its only parts are the world object, its inventory and
            // the multiplier for _unit.
            Plain<WorldUnitMultiplierViaInventory>(root).worldUnitType = _unit;
            return root;
        }

        // ---- Base ----

        /// <summary>The pod of every new save: a craft station, a storage, a floor to build on, breathable air and the respawn point.</summary>
        private static GameObject EscapePod()
        {
            // There is no root collider. The floor, the two buttons and the zones are separate
            // children.
            GameObject root = new GameObject("EscapePod");
            Plain<WorldObjectAssociated>(root);
            Plain<InventoryAssociated>(root);
            Model(root, "Model", new Vector3(4f, 3f, 4f), Vector3.zero);
            GameObject floor = Child(root, "Floor", Vector3.zero);
            Box(floor, new Vector3(4f, 0.2f, 4f), new Vector3(0f, 0.1f, 0f));
            // SurfaceFloor is one of the ground tags, so constructibles may be placed on the pod's
            // floor.
            Tag(floor, DataConfig.HomemadeTag.SurfaceFloor);

            // The button is 1.2 x 1 x 0.6 centred at (1.2, 0.7, -1.6), so it spans y 0.2 to 1.2
            // and z -1.9 to -1.3, inside the 4 m pod.
            GameObject station = Button(root, "CraftStation", new Vector3(1.2f, 1f, 0.6f), new Vector3(1.2f, 0.7f, -1.6f));
            ActionCrafter crafter = Plain<ActionCrafter>(station);
            crafter.craftableIdentifier = DataConfig.CraftableIn.CraftStationT1;
            crafter.titleLocalizationId = "Craft_Title_Pod";
            // The spawn sits 0.5 above the button's centre, on its top face, since the button is 1
            // high.
            crafter.craftSpawn = CraftSpawn(station, new Vector3(0f, 0.5f, 0f), new Vector3(0.5f, 0.1f, 0.5f));

            GameObject storage = Button(root, "Storage", new Vector3(1f, 1.5f, 0.6f), new Vector3(-1.2f, 0.95f, -1.6f));
            Openable(storage);

            // The livable zone spans y 0.1 to 2.9, within the pod's 3 m model.
            Tag(Zone(root, "Inside", new Vector3(3.8f, 2.8f, 3.8f), new Vector3(0f, 1.5f, 0f)), DataConfig.HomemadeTag.IsInsideLivable);
            Tag(Zone(root, "Respawn", new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0f, 1f, 0f)), DataConfig.HomemadeTag.Respawn);
            return root;
        }

        /// <summary>
        /// The habitat module: four wall panels (WallPlain, where doors fit; Panel builds their visual from
        /// PanelsResources), a floor to build on, breathable air inside. It is deconstructed by aiming at its floor.
        /// </summary>
        private static GameObject Habitat()
        {
            // The wall height of 3.5 and width of 3 used by every wall trigger below.
            Vector3 size = new Vector3(3f, 3.5f, 3f);
            GameObject root = new GameObject("Pod");
            Plain<WorldObjectAssociated>(root);
            // The module's own model is only the 4 x 4 floor slab. The walls are drawn by panel
            // visuals.
            Model(root, "Model", new Vector3(4f, 0.2f, 4f), Vector3.zero);
            // Builds its own ghost parts rather than calling Constructible, since it has no root
            // collider and its deconstruct box is a floor slab. collideWithTerrain keeps the
            // component's default.
            ConstraintOnSurfaces onSurfaces = Plain<ConstraintOnSurfaces>(root);
            onSurfaces.allowedTaggedSurfaces.AddRange(groundSurfaces);
            ConstraintNotColliding notColliding = Plain<ConstraintNotColliding>(root);
            notColliding.collideWithMinables = true;
            notColliding.collideWithWater = true;
            GameObject detector = Child(root, "CollisionDetector", Vector3.zero);
            // The detector box is 3.6 x 3 x 3.6 centred at 1.85, so it spans y 0.35 to 3.35.
            Box(detector, new Vector3(3.6f, 3f, 3.6f), new Vector3(0f, 1.85f, 0f), true);
            SetLayer(detector, GameConfig.layerIgnoreRaycast);
            Tag(detector, DataConfig.HomemadeTag.ConstructibleCollisionDetector);

            GameObject floor = Child(root, "Floor", Vector3.zero);
            Box(floor, new Vector3(4f, 0.2f, 4f), new Vector3(0f, 0.1f, 0f));
            Tag(floor, DataConfig.HomemadeTag.SurfaceFloor);
            // Wall i faces outward along -transform.right, which Panel looks along for a contiguous module. It stands 1.5 m
            // from the centre, its thickness about its pivot: ConstraintAgainstPanel puts facing walls 1 m apart, so
            // modules on the 4 m grid are neighbours toward each side, and the metre between them is the corridor.
            Vector3[] positions = { new Vector3(1.5f, 0f, 0f), new Vector3(-1.5f, 0f, 0f), new Vector3(0f, 0f, 1.5f), new Vector3(0f, 0f, -1.5f) };
            // Example: wall 1 sits at x 1.5, and a yaw of 180 turns its right to -x, so -right
            // points outward along +x. Wall 3 sits at z 1.5 with a yaw of 90, which makes -right
            // +z. The other two walls point outward the same way.
            float[] angles = { 180f, 0f, 90f, -90f };
            for (int i = 0; i < positions.Length; i++)
            {
                GameObject wall = Child(root, "Wall" + (i + 1), positions[i]);
                wall.transform.localRotation = Quaternion.Euler(0f, angles[i], 0f);
                // The panel's own box is only found by the panel rays; what stops the player is in its visual.
                Box(wall, new Vector3(0.2f, size.y, size.z), new Vector3(0f, size.y / 2f, 0f), true);
                SetLayer(wall, GameConfig.layerPanelName);
                Panel panel = Plain<Panel>(wall);
                panel.panelType = DataConfig.BuildPanelType.Wall;
                panel.subPanelType = DataConfig.BuildPanelSubType.WallPlain;
            }
            // The livable zone spans x and z -1.4 to 1.4 and y 0.1 to 3.3, stopping 0.1 short of
            // the walls.
            Tag(Zone(root, "Inside", new Vector3(2.8f, 3.2f, 2.8f), new Vector3(0f, 1.7f, 0f)), DataConfig.HomemadeTag.IsInsideLivable);
            // A 3 x 0.3 x 3 slab spanning y 0 to 0.3: the only deconstruct box of the module.
            ActionDeconstructible deconstructible = Deconstructible(root, new Vector3(3f, 0.3f, 3f), new Vector3(0f, 0.15f, 0f));
            deconstructible.checkInsideBeforeDeconstruction = true;
            // After ConstraintOnSurfaces: each moves the ghost in LateUpdate, in the order they were added.
            Plain<ConstraintAgainstPanel>(root);
            ConstraintOnGrid onGrid = Plain<ConstraintOnGrid>(root);
            // The grid of 4 matches the 4 m floor, so neighbouring floors meet edge to edge.
            // noYAxis leaves the height free.
            onGrid.gridSize = 4f;
            onGrid.noYAxis = true;
            return root;
        }

        /// <summary>Only a ghost: placing it turns the aimed wall panel into a door (ConstraintSamePanel).</summary>
        private static GameObject Door()
        {
            GameObject root = new GameObject("Door");
            // The model has the wall panel's 0.2 x 3.5 x 3 shape. There is no world object and no
            // collider.
            Model(root, "Model", new Vector3(0.2f, 3.5f, 3f), Vector3.zero);
            ConstraintSamePanel samePanel = Plain<ConstraintSamePanel>(root);
            samePanel.panelType = DataConfig.BuildPanelType.Wall;
            samePanel.panelSubType = DataConfig.BuildPanelSubType.WallDoor;
            return root;
        }

        /// <summary>
        /// The visual a Panel shows for its sub type; WallNull is the opening left while a panel is replaced. A closed wall
        /// stops the player, a corridor lets it through between closed sides, and a door's leaf opens as the player comes
        /// near. Their boxes are on the Panel layer, which the aim passes.
        /// </summary>
        private static GameObject PanelVisual(DataConfig.BuildPanelSubType _subType)
        {
            // The root is named "Panel" plus the sub type, for example "PanelWallCorridor".
            GameObject root = new GameObject("Panel" + _subType);
            if (_subType == DataConfig.BuildPanelSubType.WallNull)
            {
                return root;
            }
            // Any sub type whose name starts with "Floor" is a floor: a 4 x 0.2 x 4 slab with no
            // collider, returned right after its model.
            bool isFloor = _subType.ToString().StartsWith("Floor");
            Vector3 size = isFloor ? new Vector3(4f, 0.2f, 4f) : new Vector3(0.2f, 3.5f, 3f);
            Model(root, "Model", size, Vector3.zero);
            if (isFloor)
            {
                return root;
            }
            if (_subType == DataConfig.BuildPanelSubType.WallCorridor)
            {
                // The metre outward to the neighbour's corridor: its sides closed, its air reaching both rooms' Inside zones.
                foreach (float side in new[] { -1.5f, 1.5f })
                {
                    // Two boxes 1 long, 3.5 high and 0.2 thick, centred half a metre outward at z
                    // -1.5 and 1.5. They close the corridor's sides and run from x 0 out to x -1.
                    SetLayer(Box(Child(root, "Side", Vector3.zero), new Vector3(1f, size.y, 0.2f), new Vector3(-0.5f, size.y / 2f, side)).gameObject, GameConfig.layerPanelName);
                }
                // The zone spans x -1.2 to 0.2. It reaches 0.2 past the neighbour's wall and 0.2
                // back into this room, overlapping both rooms' livable zones, which stop 0.1 short
                // of their walls.
                Tag(Zone(root, "Inside", new Vector3(1.4f, 3.2f, 2.8f), new Vector3(-0.5f, 1.7f, 0f)), DataConfig.HomemadeTag.IsInsideLivable);
                return root;
            }
            // Walls that are not doors put their solid box on the root. A door puts it on its leaf
            // instead.
            GameObject solid = root;
            if (_subType == DataConfig.BuildPanelSubType.WallDoor)
            {
                solid = Child(root, "DoorLeaf", Vector3.zero);
                // The trigger spans 2 m to each side of the wall, and the Door on the leaf is
                // handed to DoorsHandler as door1.
                Plain<DoorsHandler>(Zone(root, "DoorZone", new Vector3(4f, 3f, 3f), new Vector3(0f, 1.5f, 0f))).door1 = Plain<Door>(solid);
            }
            // A solid box the size of the wall, with its base at the origin. For a door it sits on
            // the leaf.
            Box(solid, size, new Vector3(0f, size.y / 2f, 0f));
            SetLayer(solid, GameConfig.layerPanelName);
            return root;
        }

        private static GameObject Container()
        {
            GameObject root = Constructible("Container1", new Vector3(1.2f, 1.2f, 1.2f));
            Plain<InventoryAssociated>(root);
            Openable(root);
            WorldObjectColor color = Plain<WorldObjectColor>(root);
            // The identifier matches the material name that Colorized loads into the model.
            color.materialIdentifier = "WorldObjectColorize";
            color.defaultColor = new Color(1f, 1f, 1f, 1f);
            // Colorized recolours the root's "Model" child, the one Constructible created.
            color.gameObjectsToColor.Add(Colorized(root));
            WorldObjectText text = Plain<WorldObjectText>(root);
            text.textWhenNull = "...";
            // The label canvas sits at 1.3, just above the 1.2 top.
            text.textContainer = Text(WorldCanvas(root, new Vector3(0f, 1.3f, 0f)).gameObject, "Label", "...");
            // The buttons are 0.05 deep and centred at z -0.62. They span -0.645 to -0.595, poking
            // 0.045 out of the 0.6 front face, so the aim reaches them before the root box.
            Plain<ActionColorWorldObject>(Button(root, "ColorButton", new Vector3(0.2f, 0.2f, 0.05f), new Vector3(-0.4f, 1f, -0.62f))).worldObjectColor = color;
            Plain<ActionTextWorldObject>(Button(root, "TextButton", new Vector3(0.2f, 0.2f, 0.05f), new Vector3(0.4f, 1f, -0.62f))).worldObjectText = text;
            return root;
        }

        /// <summary>
        /// A container that destroys what it holds when it is full and its setting is on, or when its button is used;
        /// both play the button's sound.
        /// </summary>
        private static GameObject Destructor()
        {
            GameObject root = Constructible("Destructor1", new Vector3(1.2f, 1.2f, 1.2f));
            Plain<InventoryAssociated>(root);
            // The AutoDestroy setting is the one MachineDestructInventoryIfFull acts on when the
            // container is full.
            Openable(root).settingType = DataConfig.UiSettingType.AutoDestroy;
            GameObject button = Button(root, "DestroyButton", new Vector3(0.2f, 0.2f, 0.05f), new Vector3(0f, 1f, -0.62f));
            Plain<ActionDestroyInventory>(button);
            ActionnableInteractive interactive = Plain<ActionnableInteractive>(button);
            // The sound lives under the root, and the interactive on the button plays it.
            interactive.soundsOnAction.Add(ActionSound(root, "DestroySound", "Art/DestroyContent"));
            // The full-inventory machine is given the button's interactive, so both ways of
            // destroying go through it.
            Plain<MachineDestructInventoryIfFull>(root).actionnableInteractiveToAction = interactive;
            return root;
        }

        private static GameObject CraftStation(string _id, DataConfig.CraftableIn _craftableIn, string _title)
        {
            GameObject root = Constructible(_id, new Vector3(1.6f, 1.1f, 1f));
            ActionCrafter crafter = Plain<ActionCrafter>(root);
            crafter.craftableIdentifier = _craftableIn;
            crafter.titleLocalizationId = _title;
            crafter.craftTime = 1.5f;
            // The crafted item turns, here and on the auto crafter. The launch platform sets this
            // off.
            crafter.rotate = true;
            // The spawn sits at y 1.1, on the station's top face.
            crafter.craftSpawn = CraftSpawn(root, new Vector3(0f, 1.1f, 0f), new Vector3(0.6f, 0.1f, 0.6f));
            // Faces the player turned by 180. Screen and ScreenTerraStage use the same setting.
            Plain<ConstraintLookAtPlayer>(root).angle = 180f;
            return root;
        }

        /// <summary>Generators and terraformers: their production is the group's; consumers stop without energy.</summary>
        private static GameObject Machine(string _id, Vector3 _size, bool _usesEnergy)
        {
            GameObject root = Constructible(_id, _size);
            if (_usesEnergy)
            {
                Energy(root);
            }
            return root;
        }

        // ---- Machines ----

        private static GameObject Grower(string _id, bool _food, DataConfig.ItemCategory _seedCategory)
        {
            GameObject root = Constructible(_id, new Vector3(1.2f, 1.6f, 1.2f));
            Plain<InventoryAssociated>(root);
            AuthorizedCategories(root, _seedCategory);
            Openable(root);
            Energy(root);
            MachineGrower grower = Plain<MachineGrower>(root);
            // The spawn point sits on top of the 1.6 m body.
            grower.spawnPoint = Child(root, "SpawnPoint", new Vector3(0f, 1.6f, 0f));
            // Grower1 gets 0.01, 50 and no spawn, and feeds Plants. FoodGrower1 grows twice as
            // fast, 0.02, gets 80, and spawns a world object when fully grown.
            grower.growSpeed = _food ? 0.02f : 0.01f;
            grower.rotateSpeed = 0.2f;
            grower.spawnWorldObjectWhenFullyGrow = _food;
            grower.chanceOfGettingSeedsOnHundred = _food ? 80f : 50f;
            if (!_food)
            {
                Plain<WorldUnitGenerationViaInventory>(root).worldUnitType = DataConfig.WorldUnitType.Plants;
            }
            return root;
        }

        private static GameObject TreeSpreader()
        {
            GameObject root = Constructible("TreeSpreader1", new Vector3(2f, 3f, 2f));
            Plain<InventoryAssociated>(root);
            AuthorizedCategories(root, DataConfig.ItemCategory.SeedTree);
            Openable(root);
            Energy(root);
            MachineOutsideGrower grower = Plain<MachineOutsideGrower>(root);
            grower.alignWithNormal = true;
            grower.downValue = 0.1f;
            grower.perfSpawnedObjects = true;
            // Plants up to 8 things within its radius of 15, checking every 2.
            grower.spawNumber = 8;
            grower.growSpeed = 0.5f;
            grower.updateInterval = 2f;
            grower.radius = 15f;
            grower.growSize = 2f;
            grower.grownThingsContainer = Child(root, "GrownThings", Vector3.zero);
            grower.spawnOnTerrain = true;
            grower.spawnOnWater = false;
            grower.canRecolt = false;
            grower.canGrabAtXPercent = 100;
            MachineOutsideGrowerSpecificRadius specificRadius = Plain<MachineOutsideGrowerSpecificRadius>(root);
            // The two lists are read in pairs: object index 0 uses a radius of 6 instead of 15.
            specificRadius.indexOfObjectToSpaw.Add(0);
            specificRadius.specificRadius.Add(6f);
            Plain<WorldUnitGenerationViaInventory>(root).worldUnitType = DataConfig.WorldUnitType.Plants;
            // The shown range is the grower's radius, read after it was set above.
            ShowRange(root, root, grower.radius);
            return root;
        }

        private static GameObject ButterflyFarm()
        {
            GameObject root = Constructible("ButterflyFarm1", new Vector3(3f, 2.5f, 3f));
            Plain<InventoryAssociated>(root);
            AuthorizedCategories(root, DataConfig.ItemCategory.Larvae);
            Openable(root);
            Energy(root);
            GameObject flock = Child(root, "Flock", Vector3.zero);
            FlockController controller = Plain<FlockController>(flock);
            controller.sizeOfChildren = 0.3f;
            controller.sizeVariation = 0.1f;
            // The flock adds no children on its own. Only the spawner adds them, 3 per larva.
            controller.numberAutoAdd = 0;
            // The 6 x 3 x 6 zone, centred 2 up, spans y 0.5 to 3.5 around the farm.
            controller.areaCollider = Zone(flock, "Area", new Vector3(6f, 3f, 6f), new Vector3(0f, 2f, 0f)).GetComponent<BoxCollider>();
            MachineFlockSpawner spawner = Plain<MachineFlockSpawner>(root);
            spawner.flockController = controller;
            spawner.authorizedSubCategoryToSpawn.Add(DataConfig.ItemSubCategory.LarvaeButterfly);
            spawner.numberOfFlockChildPerItem = 3;
            MachineFlockSpawnerCountConditions countConditions = Plain<MachineFlockSpawnerCountConditions>(root);
            countConditions.subCategories.Add(DataConfig.ItemSubCategory.LarvaeButterfly);
            // The lists are read in pairs: LarvaeButterfly counts 5.
            countConditions.countForCategories.Add(5);
            MachineFlockSpawnerInteractive interactive = Plain<MachineFlockSpawnerInteractive>(root);
            interactive.subCategories.Add(DataConfig.ItemSubCategory.LarvaeButterfly);
            interactive.gameObjectsToShow.Add(Model(root, "Larvae", new Vector3(0.5f, 0.3f, 0.5f), new Vector3(0f, 0.3f, 0f)));
            // Two models at the same spot, the "Larvae" one listed to show and the "Empty" one to
            // hide.
            interactive.gameObjectsToHide.Add(Model(root, "Empty", new Vector3(0.5f, 0.1f, 0.5f), new Vector3(0f, 0.3f, 0f)));
            Plain<WorldUnitGenerationViaInventory>(root).worldUnitType = DataConfig.WorldUnitType.Insects;
            return root;
        }

        /// <summary>Holds fish eggs; while it holds some, it adds its animals to the planet.</summary>
        private static GameObject FishFarm()
        {
            GameObject root = Constructible("FishFarm1", new Vector3(3f, 1.5f, 3f));
            Plain<InventoryAssociated>(root);
            InventoryAuthorizedGroups authorized = Plain<InventoryAuthorizedGroups>(root);
            // Filters by sub category, through a list read by field name, whereas
            // AuthorizedCategories fills the category list.
            SceneBuilder.Get<List<DataConfig.ItemSubCategory>>(authorized, "authorizedItemSubCategories").Add(DataConfig.ItemSubCategory.EggFish);
            Openable(root);
            Energy(root);
            Plain<WorldUnitGenerationViaInventory>(root).worldUnitType = DataConfig.WorldUnitType.Animals;
            return root;
        }

        /// <summary>
        /// Generates a random ore of its list every minute (Iridium and Uranium join after the clouds stage); its mining
        /// rays add the ores of a first-tier vein under it to the list, once a ray.
        /// </summary>
        private static GameObject OreExtractor()
        {
            GameObject root = Constructible("OreExtractor1", new Vector3(2f, 3f, 2f));
            Plain<InventoryAssociated>(root);
            Openable(root);
            Energy(root);
            MachineGenerator generator = Plain<MachineGenerator>(root);
            // Its ore lists are filled later, in SetDataReferences. setGroupsDataViaLinkedGroup
            // being false keeps them from coming from a linked group.
            generator.spawnEveryXSec = 60;
            generator.miningRays = 2;
            // Only veins of the tier1 identifier count for the 2 mining rays.
            generator.oreAllowedToMine.Add(DataConfig.OreVeinIdentifer.tier1);
            generator.setGroupsDataViaLinkedGroup = false;
            return root;
        }

        /// <summary>MachineAutoCrafter (an ActionCrafter) sits on the root, which has no collider; the player aims at its parts.</summary>
        private static GameObject AutoCrafter()
        {
            Vector3 size = new Vector3(2f, 2f, 2f);
            // The fourth argument, false, leaves the root without a collider. The deconstruct
            // child still gets the full 2 m box.
            GameObject root = Constructible("AutoCrafter1", size, true, false);
            Plain<InventoryAssociated>(root);
            Energy(root);
            MachineAutoCrafter autoCrafter = Plain<MachineAutoCrafter>(root);
            autoCrafter.craftableIdentifier = DataConfig.CraftableIn.CraftStationT1;
            autoCrafter.titleLocalizationId = "Craft_Title_AutoCrafter";
            // cantCraft is true on the auto crafter, while the manual stations leave it unset.
            autoCrafter.cantCraft = true;
            autoCrafter.range = 20f;
            autoCrafter.craftEveryXSec = 10f;
            autoCrafter.craftSpawn = CraftSpawn(root, new Vector3(0f, 2f, 0f), new Vector3(0.6f, 0.1f, 0.6f));
            // The selector is 1.6 x 1.2 x 0.2 at (0, 1.2, -0.9), so it spans z -1.0 to -0.8 on the
            // front.
            GameObject selector = Button(root, "Selector", new Vector3(1.6f, 1.2f, 0.2f), new Vector3(0f, 1.2f, -0.9f));
            Plain<ActionGroupSelector>(selector).isAutoCrafter = true;
            Plain<ScreenShowLinkedGroup>(selector).imageOnScreen = SceneBuilder.Go("Image", WorldCanvas(selector, Vector3.zero).gameObject).AddComponent<Image>();
            // The range is aimed through the selector but centred on the root, and it is the 20
            // set above.
            ShowRange(selector, root, autoCrafter.range);
            GameObject output = Button(root, "Output", new Vector3(1.6f, 0.6f, 0.2f), new Vector3(0f, 0.4f, -0.9f));
            // A separate output panel below the selector opens the crafter's inventory.
            Openable(output);
            return root;
        }

        private static GameObject Optimizer()
        {
            GameObject root = Constructible("Optimizer1", new Vector3(1.5f, 2f, 1.5f));
            Plain<InventoryAssociated>(root);
            AuthorizedCategories(root, DataConfig.ItemCategory.Fuse);
            Openable(root);
            Energy(root);
            MachineOptimizer optimizer = Plain<MachineOptimizer>(root);
            optimizer.range = 15f;
            // Each fuse covers at most 5 world objects within the range of 15.
            optimizer.maxWorldObjectPerFuse = 5;
            optimizer.pointerOnHover = Model(root, "Pointer", new Vector3(0.3f, 0.3f, 0.3f), new Vector3(0f, 2.5f, 0f));
            // The hover material is loaded once, when the prefab is built.
            optimizer.materialOnHover = Resources.Load<Material>("Art/OptimizerHover");
            ShowRange(root, root, optimizer.range);
            return root;
        }

        /// <summary>Recipe converter: what it holds becomes the ore chosen on its screen once its growth reaches 100; a part shows while it works.</summary>
        private static GameObject Converter()
        {
            GameObject root = Constructible("Converter1", new Vector3(2f, 2f, 2f));
            Plain<InventoryAssociated>(root);
            Openable(root);
            Energy(root);
            // Takes 2 to grow, twice the genetics machines' 1.
            Plain<MachineGrowerIfLinkedGroup>(root).timeToGrow = 2f;
            Plain<MachineGrowerInteractive>(root).toShowOnGrowing.Add(Model(root, "Working", new Vector3(0.4f, 0.4f, 0.4f), new Vector3(0f, 2f, 0f)));
            Plain<MachineConvertRecipe>(root);
            GameObject selector = Button(root, "Selector", new Vector3(1.2f, 0.8f, 0.2f), new Vector3(0f, 1.6f, -1.1f));
            // The flag is named isOreExtractor, though it is set on the converter. Its oreList is
            // filled in SetDataReferences.
            Plain<ActionGroupSelector>(selector).isOreExtractor = true;
            return root;
        }

        private static GameObject Recycler()
        {
            GameObject root = Constructible("Recycler1", new Vector3(1.5f, 1.5f, 1.5f));
            Plain<InventoryAssociated>(root);
            Openable(root);
            // closeWhenFull is set on the recycler's InventoryAutoClose.
            Plain<InventoryAutoClose>(root).closeWhenFull = true;
            GameObject button = Button(root, "RecycleButton", new Vector3(0.3f, 0.3f, 0.1f), new Vector3(0.5f, 1.2f, -0.8f));
            ActionRecycle recycle = Plain<ActionRecycle>(button);
            // The output zone and the cage both sit 1.5 in front of the body, at z -1.5 and 0.5
            // up.
            recycle.craftSpawn = Zone(root, "Output", new Vector3(1f, 0.5f, 1f), new Vector3(0f, 0.5f, -1.5f)).GetComponent<BoxCollider>();
            recycle.tempCage = Child(root, "Cage", new Vector3(0f, 0.5f, -1.5f));
            return root;
        }

        /// <summary>Releases the drones it holds when the logistics need them; its screen opens the logistics window.</summary>
        private static GameObject DroneStation()
        {
            GameObject root = Constructible("DroneStation1", new Vector3(2f, 2.5f, 2f));
            Plain<InventoryAssociated>(root);
            Openable(root);
            Energy(root);
            MachineDroneStation station = Plain<MachineDroneStation>(root);
            // Each sound gets its own child.
            station.soundOnEnter = Child(root, "SoundOnEnter", Vector3.zero).AddComponent<AudioSource>();
            station.soundOnRelease = Child(root, "SoundOnRelease", Vector3.zero).AddComponent<AudioSource>();
            // The screen button opens the Logistics window.
            OpenUi(Button(root, "Screen", new Vector3(1f, 0.8f, 0.1f), new Vector3(0f, 1.5f, -1.1f)), DataConfig.UiType.Logistics);
            return root;
        }

        /// <summary>Crafts rockets onto its pad (CraftRocket); the launch button sends what stands on the pad; its screen lists the rockets in orbit.</summary>
        private static GameObject LaunchPlatform()
        {
            GameObject root = Constructible("LaunchPlatform", new Vector3(5f, 0.5f, 5f));
            Energy(root);
            ActionCrafter crafter = Plain<ActionCrafter>(root);
            crafter.craftableIdentifier = DataConfig.CraftableIn.CraftRocket;
            crafter.titleLocalizationId = "Craft_Title_Rocket";
            // cantCraftIfSpawnContainsObject is on, so crafting needs an empty pad.
            crafter.cantCraftIfSpawnContainsObject = true;
            crafter.craftTime = 3f;
            crafter.rotate = false;
            // A 2 x 2 pad on the 0.5 m platform's top.
            crafter.craftSpawn = CraftSpawn(root, new Vector3(0f, 0.5f, 0f), new Vector3(2f, 0.05f, 2f));
            GameObject launch = Button(root, "LaunchButton", new Vector3(0.4f, 1f, 0.4f), new Vector3(3f, 0.5f, 0f));
            // The launch button sends what stands on the craft spawn, the same object the crafter
            // builds onto.
            Plain<ActionSendInSpace>(launch).locationGameObject = crafter.craftSpawn;
            OpenUi(Button(root, "Screen", new Vector3(1f, 0.8f, 0.1f), new Vector3(-3f, 1f, 0f)), DataConfig.UiType.Rockets);
            return root;
        }

        private static GameObject TradePlatform()
        {
            GameObject root = Constructible("TradePlatform1", new Vector3(5f, 0.5f, 5f));
            Plain<InventoryAssociated>(root);
            ActionOpenable openable = Openable(root);
            openable.settingType = DataConfig.UiSettingType.AutoLaunchTradeRocket;
            Energy(root);
            // The landing spot and the rocket start at the same point on the platform's top.
            GameObject landing = Child(root, "LandingSpace", new Vector3(0f, 0.5f, 0f));
            GameObject rocket = Child(root, "TradeRocket", new Vector3(0f, 0.5f, 0f));
            Model(rocket, "Model", new Vector3(1.5f, 6f, 1.5f), Vector3.zero);
            Plain<MachineRocket>(rocket);
            MachineRocketLand land = Plain<MachineRocketLand>(rocket);
            land.targetObject = landing;
            land.speed = 20f;
            // Starts disabled. MachineTradePlatform holds the rocket and the landing space and
            // turns the landing on.
            land.enabled = false;
            MachineTradePlatform platform = Plain<MachineTradePlatform>(root);
            platform.rocket = rocket;
            platform.landingSpace = landing;
            platform.updateGrowthEvery = 1f;
            GameObject launch = Button(root, "LaunchButton", new Vector3(0.4f, 1f, 0.4f), new Vector3(3f, 0.5f, 0f));
            // The launch button acts through the platform rather than on the rocket directly.
            Plain<ActionSendTradeRocket>(launch).machineTradePlatform = platform;
            OpenUi(Button(root, "Screen", new Vector3(1f, 0.8f, 0.1f), new Vector3(-3f, 1f, 0f)), DataConfig.UiType.Trade);
            return root;
        }

        private static GameObject Beacon()
        {
            // A thin pole, 0.4 wide and 2 high.
            GameObject root = Constructible("Beacon1", new Vector3(0.4f, 2f, 0.4f));
            WorldObjectColor color = Plain<WorldObjectColor>(root);
            color.defaultColor = new Color(1f, 0.6f, 0.1f, 1f);
            color.gameObjectsToColor.Add(Colorized(root));
            Canvas canvas = WorldCanvas(root, new Vector3(0f, 3f, 0f));
            // The canvas never highlights on hover.
            canvas.gameObject.AddComponent<ActionnableDoNotHover>();
            WorldObjectText text = Plain<WorldObjectText>(root);
            text.textWhenNull = "...";
            text.textContainer = Text(canvas.gameObject, "Label", "...");
            // The icon is recoloured along with the model.
            color.images.Add(SceneBuilder.Go("Icon", canvas.gameObject).AddComponent<Image>());
            MachineBeaconUpdater updater = Plain<MachineBeaconUpdater>(root);
            updater.canvas = canvas.gameObject;
            // The updater scales the canvas by 0.01 every 0.5.
            updater.scaleFactor = 0.01f;
            updater.updateEverySec = 0.5f;
            // On the root, so aiming at the pole opens the colour choice, and the text button
            // above opens the text.
            Plain<ActionColorWorldObject>(root).worldObjectColor = color;
            // On top of the pole, outside the root's collider, which would otherwise catch the aim.
            Plain<ActionTextWorldObject>(Button(root, "TextButton", new Vector3(0.3f, 0.3f, 0.3f), new Vector3(0f, 2.2f, 0f))).worldObjectText = text;
            return root;
        }

        private static GameObject Teleporter()
        {
            GameObject root = Constructible("Teleporter1", new Vector3(2f, 3f, 2f));
            Energy(root);
            ActionnableInteractive interactive = Plain<ActionnableInteractive>(root);
            GameObject glow = Child(root, "HoverGlow", new Vector3(0f, 0.2f, 0f));
            glow.AddComponent<Light>();
            // The light child is switched on while the teleporter is hovered.
            interactive.enableOnHover.Add(glow);
            interactive.soundsOnAction.Add(ActionSound(root, "TeleportSound", "Art/Teleport"));
            interactive.particlesOnAction.Add(Child(root, "TeleportParticles", new Vector3(0f, 1.5f, 0f)).AddComponent<ParticleSystem>());
            // The teleport action plays its sound and particles through this interactive.
            Plain<ActionUseTeleporter>(root).actionnableInteractive = interactive;
            WorldObjectText text = Plain<WorldObjectText>(root);
            text.textWhenNull = "...";
            // The label canvas sits at 3.3, above the 3 m body.
            text.textContainer = Text(WorldCanvas(root, new Vector3(0f, 3.3f, 0f)).gameObject, "Label", "...");
            // On the front face, outside the root's collider, which would otherwise catch the aim.
            Plain<ActionTextWorldObject>(Button(root, "TextButton", new Vector3(0.3f, 0.3f, 0.05f), new Vector3(0.6f, 1.2f, -1.05f))).worldObjectText = text;
            return root;
        }

        /// <summary>A free-standing screen whose use opens a window (ActionOpenUi).</summary>
        private static GameObject Screen(string _id, DataConfig.UiType _uiType)
        {
            // The screen is a 1.5 x 2 panel only 0.3 deep.
            GameObject root = Constructible(_id, new Vector3(1.5f, 2f, 0.3f));
            Energy(root);
            // OpenUi sits on the root, so any aim at the screen opens the window.
            OpenUi(root, _uiType);
            Plain<ConstraintLookAtPlayer>(root).angle = 180f;
            return root;
        }

        /// <summary>
        /// Shows the world values and their rates, the life units too once there is biomass (ScreenTerraLevels switches
        /// the two panels of its canvas); its use opens the energy window.
        /// </summary>
        private static GameObject ScreenTerraformation()
        {
            GameObject root = Screen("ScreenTerraformation", DataConfig.UiType.Energy);
            // The canvas is placed at y 1.2 and z -0.2, 0.05 in front of the screen's 0.15 front
            // face.
            Canvas canvas = WorldCanvas(root, new Vector3(0f, 1.2f, -0.2f));
            ScreenTerraLevels levels = Plain<ScreenTerraLevels>(root);
            DataConfig.WorldUnitType[] units = { DataConfig.WorldUnitType.Terraformation, DataConfig.WorldUnitType.Oxygen, DataConfig.WorldUnitType.Heat,
                DataConfig.WorldUnitType.Pressure };
            // Two panels on one canvas. The biomass panel repeats the same first four units and
            // adds four more, eight in all.
            levels.canvasNoBiomass = UnitsPanel(canvas.gameObject, "NoBiomass", units);
            levels.canvasBiomass = UnitsPanel(canvas.gameObject, "Biomass", units.Concat(new[] { DataConfig.WorldUnitType.Biomass, DataConfig.WorldUnitType.Plants,
                DataConfig.WorldUnitType.Insects, DataConfig.WorldUnitType.Animals }).ToArray());
            return root;
        }

        /// <summary>A panel of texts with the values of the units (Value + unit) and their rates (Rate + unit).</summary>
        private static GameObject UnitsPanel(GameObject _canvas, string _name, DataConfig.WorldUnitType[] _units)
        {
            GameObject panel = SceneBuilder.Go(_name, _canvas);
            WorldUnitsDisplayer values = Plain<WorldUnitsDisplayer>(panel);
            WorldUnitsGenerationDisplayer rates = Plain<WorldUnitsGenerationDisplayer>(panel);
            values.updateInterval = 0.5f;
            rates.updateInterval = 1f;
            // The text and unit lists are filled in the same order, so text i shows unit i. Oxygen
            // gets children named "ValueOxygen" and "RateOxygen".
            foreach (DataConfig.WorldUnitType unit in _units)
            {
                values.textFields.Add(Text(panel, "Value" + unit, ""));
                values.correspondingUnit.Add(unit);
                rates.textFields.Add(Text(panel, "Rate" + unit, ""));
                rates.correspondingUnit.Add(unit);
            }
            return panel;
        }

        private static GameObject ScreenTerraStage()
        {
            // Built directly rather than through Screen, since this screen opens no window.
            GameObject root = Constructible("ScreenTerraStage", new Vector3(1.5f, 2f, 0.3f));
            Energy(root);
            Plain<ConstraintLookAtPlayer>(root).angle = 180f;
            Canvas canvas = WorldCanvas(root, new Vector3(0f, 1.2f, -0.2f));
            // The stage screen sits on the canvas, not the root, with its images and texts as the
            // canvas's children.
            ScreenTerraStage screen = Plain<ScreenTerraStage>(canvas.gameObject);
            screen.updateInterval = 1f;
            screen.currentStageImage = SceneBuilder.Go("CurrentStageImage", canvas.gameObject).AddComponent<Image>();
            screen.currentStageName = Text(canvas.gameObject, "CurrentStageName", "");
            screen.nextStageImage = SceneBuilder.Go("NextStageImage", canvas.gameObject).AddComponent<Image>();
            screen.nextStageName = Text(canvas.gameObject, "NextStageName", "");
            screen.percentageProcess = Text(canvas.gameObject, "PercentageProcess", "");
            return root;
        }

        /// <summary>
        /// The genetics machines (DNA manipulator, incubator, oven): the genetics window in their mode (_craftableIn)
        /// makes the matching recipe over time (their growth), which then replaces what they hold.
        /// </summary>
        private static GameObject RecipeConverter(string _id, Vector3 _size, DataConfig.CraftableIn _craftableIn)
        {
            GameObject root = Constructible(_id, _size);
            Plain<InventoryAssociated>(root);
            // The Genetics window opens in the mode given by _craftableIn.
            Openable(root, DataConfig.UiType.Genetics).craftableType = _craftableIn;
            Energy(root);
            // Takes 1 to grow, half the Converter's 2.
            Plain<MachineGrowerIfLinkedGroup>(root).timeToGrow = 1f;
            Plain<MachineConvertRecipe>(root);
            return root;
        }

        private static GameObject Floater()
        {
            // Passing false leaves out ConstraintOnSurfaces, so the floater is not held to the
            // ground tags.
            GameObject root = Constructible("Floater1", new Vector3(0.8f, 0.8f, 0.8f), false);
            GameObject light = Child(root, "Light", new Vector3(0f, 1f, 0f));
            light.AddComponent<Light>();
            light.AddComponent<ActionnableDoNotHover>();
            MachineFloater floater = Plain<MachineFloater>(root);
            floater.amplitude = 0.1f;
            floater.speed = 0.1f;
            floater.updateWaterSurfaceInterval = 2f;
            floater.notOnWater = false;
            // Must come after Constructible, which set the water check to true. Turning it off
            // lets the ghost overlap water.
            root.GetComponent<ConstraintNotColliding>().collideWithWater = false;
            return root;
        }

        // ---- Events ----

        /// <summary>A piece of rock thrown around an impact (Asteroid.debrisRocks).</summary>
        private static GameObject AsteroidRock()
        {
            // The rock has no world object: only a solid box and its model, both based at the
            // origin.
            GameObject root = new GameObject("AsteroidRock");
            Box(root, new Vector3(0.6f, 0.5f, 0.6f), new Vector3(0f, 0.25f, 0f));
            Model(root, "Model", new Vector3(0.6f, 0.5f, 0.6f), Vector3.zero);
            return root;
        }

        /// <summary>Falls from the sky (AsteroidsHandler aims it) and, on touching a collider, leaves rocks and ores around the impact.</summary>
        private static GameObject Asteroid()
        {
            GameObject root = new GameObject("Asteroid");
            SphereCollider sphere = root.AddComponent<SphereCollider>();
            sphere.radius = 1.5f;
            sphere.isTrigger = true;
            // Trigger messages need a Rigidbody on one of the two colliders. Being kinematic, it
            // moves only as code moves it.
            root.AddComponent<Rigidbody>().isKinematic = true;
            Asteroid asteroid = Plain<Asteroid>(root);
            asteroid.initialSpeedRange = new Vector2(20f, 30f);
            asteroid.accelerationRange = new Vector2(1f, 1.5f);
            asteroid.maxAccelerationRange = new Vector2(3f, 4f);
            asteroid.maxScaleRange = new Vector2(1f, 1.5f);
            asteroid.fxContainerTail = Child(root, "FxTail", Vector3.zero);
            asteroid.fxContainerImpact = Child(root, "FxImpact", Vector3.zero);
            // A 2 m body placed 1 down, so its bounds are centred on the root.
            asteroid.asteroidBody = Model(root, "Body", new Vector3(2f, 2f, 2f), new Vector3(0f, -1f, 0f));
            asteroid.destroyTime = 10f;
            asteroid.audioExplosion = Child(root, "AudioExplosion", Vector3.zero).AddComponent<AudioSource>();
            asteroid.audioTrail = Child(root, "AudioTrail", Vector3.zero).AddComponent<AudioSource>();
            asteroid.shakeOnImpact = true;
            asteroid.doDamage = true;
            asteroid.numberOfResourceInDebris = 3;
            // The only debris rock is the AsteroidRock prefab registered just before Asteroid, of
            // which 10 are thrown.
            asteroid.debrisRocks.Add(GetPrefab("AsteroidRock"));
            asteroid.debrisNumber = 10;
            asteroid.placeAsteroidBody = true;
            asteroid.debrisDestroyTime = 30f;
            asteroid.debrisSize = 0.6f;
            return root;
        }
    }
}
