/*
 * Builds the windows of the game scene under the HUD. A "Windows" object carries the
 * WindowsHandler, and one private builder per window adds a child to it, filling the fields that
 * window's component reads and binding its buttons to that component's methods, mostly through
 * SceneBuilder's Go, Button and Wire and WindowPrefabs' parts. When every builder has run, each
 * UiWindow below the object is deactivated and the menus volume hidden. Hud.Build then runs, and
 * the handler is handed the HUD children it hides while a window is open. ShownIcons is separate:
 * it reads the live UI later and turns visible window icons and the map's view into text lines.
 */
using System.Collections.Generic;
using System.Linq;
using HSVPicker;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;
using static SpaceCraft.Host.WindowPrefabs;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The windows that WindowsHandler opens, each a child of its object, closed at the start, with the fields their
    /// code reads and their buttons wired to the methods a player clicks; then the HUD (Hud).
    /// </summary>
    public static class Windows
    {
        /// <summary>
        /// The order inside is fixed: the handler and its volume come first, then every window,
        /// then the closing pass, and the HUD last, because the hide list looks up HUD children
        /// that only Hud.Build creates.
        /// </summary>
        public static void Build(GameObject _hud)
        {
            GameObject windows = Go("Windows", _hud);
            windows.tag = "Manager";
            WindowsHandler handler = windows.AddComponent<WindowsHandler>();
            // The menus volume is made with no parent, not under the windows object. It is
            // switched off with the windows once they are all built.
            handler.postProcessMenusVolume = Go("MenusVolume");
            // Wired only after postProcessMenusVolume has been assigned.
            Wire(handler);

            Pause(windows);
            Options(windows);
            // Only the container window is built inline through Window<T> and handed to Container.
            // Genetics and GroupSelector reuse Container for their own windows further down.
            Container(Window<UiWindowContainer>(windows, "ContainerWindow", "UI_Container"));
            Equipment(windows);
            Craft(windows);
            Construction(windows);
            Blueprints(windows);
            Biodome(windows);
            Energy(windows);
            Logistics(windows);
            Map(windows);
            Messages(windows);
            Reader(windows);
            Rockets(windows);
            Teleporter(windows);
            TextInput(windows);
            Trade(windows);
            ColorPicker(windows);
            Feedback(windows);
            Genetics(windows);
            GroupSelector(windows);
            Balancing(windows);
            DevBranch(windows);
            // Passing true includes objects that are already inactive. Windows therefore stay
            // active while their builders and Wire calls run, and are all closed here in one pass,
            // so they start closed.
            foreach (UiWindow window in windows.GetComponentsInChildren<UiWindow>(true))
            {
                window.gameObject.SetActive(false);
            }
            handler.postProcessMenusVolume.SetActive(false);

            // Must run before the next line. Transform.Find with a plain name searches only the
            // HUD's direct children and returns null when a name is missing, so reading
            // .gameObject would then throw.
            Hud.Build(_hud);
            handler.toHideWhenInWindow = new[] { "Gauges", "WorldUnits", "CompassCanvas", "Effects" }.Select(n => _hud.transform.Find(n).gameObject).ToList();
        }

        /// <summary>A window named _name with its title and a button that closes it (its name less "Window", then "Close").</summary>
        private static T Window<T>(GameObject _windows, string _name, string _titleId) where T : UiWindow
        {
            GameObject go = Go(_name, _windows);
            T window = go.AddComponent<T>();
            window.title = Text("Title", go, _titleId);
            Button(_name.Replace("Window", "") + "Close", go, window.CloseAll);
            return window;
        }

        /// <summary>
        /// The pause window is built by hand rather than through Window&lt;T&gt;, so it gets no
        /// close button; PauseResume takes that role.
        /// </summary>
        private static void Pause(GameObject _windows)
        {
            GameObject go = Go("PauseWindow", _windows);
            UiWindowPause pause = go.AddComponent<UiWindowPause>();
            pause.title = Text("Title", go, "Menu_Pause");
            Button("PauseResume", go, pause.OnBackToGame);
            Button save = Button("PauseSave", go, pause.OnSave);
            // Takes the first TextMeshProUGUI found under the save button. The next line needs
            // that lookup to succeed.
            pause.saveText = save.GetComponentInChildren<TextMeshProUGUI>();
            Add<LocalizedText>(pause.saveText.gameObject).textId = "Menu_Save";
            Button("PauseOptions", go, pause.OnOptions);
            Button("PauseFeedback", go, pause.OnFeedback);
            Button("PauseWishlist", go, pause.OnWhishlist);
            Button("PauseQuit", go, pause.OnQuit);
            Wire(pause);
        }

        private static void Options(GameObject _windows)
        {
            UiWindowOptions options = Window<UiWindowOptions>(_windows, "OptionsWindow", "Menu_Options");
            OptionsMenu.Build(Go("OptionsPanel", options.gameObject));
            // Apply goes back to the pause menu and pushes the options onto the game (the options library's apply).
            Button("OptionsApply", options.gameObject, options.OnApplySettings).onClick.AddListener(GameOptionsUtility.GameOptions.Apply);
            Button("OptionsQuitGame", options.gameObject, options.OnQuit);
            Wire(options);
        }

        /// <summary>The two inventories side by side, the machine's group loading and its settings (UiContainerSetting).</summary>
        private static void Container(UiWindowContainer _window)
        {
            GameObject go = _window.gameObject;
            _window.playerInventoryContainer = Go("PlayerInventory", go);
            _window.containerInventoryContainer = Go("ContainerInventory", go);
            _window.groupLoadingDisplayer = GroupLoading("GroupLoading", go);
            Setting(go, DataConfig.UiSettingType.AutoDestroy, "Setting_AutoDestroy");
            Setting(go, DataConfig.UiSettingType.AutoLaunchTradeRocket, "Setting_AutoLaunchTradeRocket");
            Wire(_window);
        }

        /// <summary>A setting of the container window, switched on and off by two buttons (SettingTypeOn, SettingTypeOff).</summary>
        private static void Setting(GameObject _parent, DataConfig.UiSettingType _type, string _labelId)
        {
            UiContainerSettingOnOffButton setting = Go("Setting" + _type, _parent).AddComponent<UiContainerSettingOnOffButton>();
            setting.settingType = _type;
            setting.localisationLabelIdentifier = _labelId;
            setting.localisationLabelText = Text("SettingLabel", setting.gameObject);
            UiOnOffButtons buttons = Go("OnOff", setting.gameObject).AddComponent<UiOnOffButtons>();
            setting.uiOnOffButtons = buttons;
            // Each check mark is an Image added to its button's own object, not to a separate
            // child.
            buttons.onCheckMark = Button(_type + "On", buttons.gameObject, buttons.OnClickOn).gameObject.AddComponent<Image>();
            buttons.offCheckMark = Button(_type + "Off", buttons.gameObject, buttons.OnClickOff).gameObject.AddComponent<Image>();
            Wire(setting);
            // Hidden right after wiring, so a setting stays out of view until window code turns it
            // on.
            setting.gameObject.SetActive(false);
        }

        private static void Equipment(GameObject _windows)
        {
            UiWindowEquipment equipment = Window<UiWindowEquipment>(_windows, "EquipmentWindow", "UI_Equipment");
            GameObject go = equipment.gameObject;
            equipment.playerInventoryContainer = Go("Backpack", go);
            equipment.equipmentInventoryContainer = Go("Equipped", go);
            equipment.terraTokensContainer = Go("Tokens", go);
            // The token count sits inside the Tokens container.
            equipment.currentTokens = Text("CurrentTokens", equipment.terraTokensContainer);
            Wire(equipment);
        }

        private static void Craft(GameObject _windows)
        {
            UiWindowCraft craft = Window<UiWindowCraft>(_windows, "CraftWindow", "UI_Crafting");
            // Only the grid is set here; the craft window fills it with recipes.
            craft.grid = Grid("CraftGrid", craft.gameObject);
            Wire(craft);
        }

        /// <summary>A scrolled list with a grid and title for each category of constructibles.</summary>
        private static void Construction(GameObject _windows)
        {
            UiWindowConstruction construction = Window<UiWindowConstruction>(_windows, "ConstructionWindow", "UI_Construction");
            ScrollRect scroll = Add<ScrollRect>(Go("ConstructionScroll", construction.gameObject));
            GameObject content = Go("ConstructionList", scroll.gameObject);
            scroll.content = (RectTransform)content.transform;
            // Makes one list for each value of GroupCategory except Null. Each title is a sibling
            // of its list inside the content object, named "Category" plus the category, not a
            // child of the list.
            foreach (DataConfig.GroupCategory category in System.Enum.GetValues(typeof(DataConfig.GroupCategory)))
            {
                if (category == DataConfig.GroupCategory.Null) { continue; }
                GroupListGridDisplayer list = Go("Construction" + category, content).AddComponent<GroupListGridDisplayer>();
                list.groupCategory = category;
                list.titleLabel = Text("Category" + category, content);
            }
            Wire(construction);
        }

        /// <summary>Blueprint chips to decode, the unlocks of the terraformation units, and the switch to the biomass ones.</summary>
        private static void Blueprints(GameObject _windows)
        {
            UiWindowBlueprints blueprints = Window<UiWindowBlueprints>(_windows, "BlueprintsWindow", "UI_Blueprints");
            GameObject go = blueprints.gameObject;
            blueprints.groupBlueprint = GameData.Group("BlueprintT1");
            blueprints.containerNeverUnlocked = Go("NoChip", go);
            Text("NoChipText", blueprints.containerNeverUnlocked, "UI_warn_no_more_chip_to_unlock");
            blueprints.containerList = Go("Chips", go);
            blueprints.containerChipsGrid = Grid("ChipsGrid", blueprints.containerList);
            Button("BlueprintDecode", blueprints.containerList, blueprints.DecodeBlueprint);
            blueprints.buttonsSwitch = SwitchButtons(go, "Blueprints");
            foreach (DataConfig.WorldUnitType unit in new[] { DataConfig.WorldUnitType.Terraformation, DataConfig.WorldUnitType.Oxygen,
                DataConfig.WorldUnitType.Heat, DataConfig.WorldUnitType.Pressure })
            {
                Unlockables(go, unit);
            }
            Wire(blueprints);
        }

        /// <summary>The biomass side of the blueprints (UiWindowGeneric of type Biodome), which the switch buttons open.</summary>
        private static void Biodome(GameObject _windows)
        {
            UiWindowGeneric biodome = Window<UiWindowGeneric>(_windows, "BiodomeWindow", "WORLDUNIT_Biomass");
            biodome.uiType = DataConfig.UiType.Biodome;
            // The switch object returned here is not stored.
            SwitchButtons(biodome.gameObject, "Biodome");
            foreach (DataConfig.WorldUnitType unit in new[] { DataConfig.WorldUnitType.Biomass, DataConfig.WorldUnitType.Plants,
                DataConfig.WorldUnitType.Insects, DataConfig.WorldUnitType.Animals })
            {
                Unlockables(biodome.gameObject, unit);
            }
            Wire(biodome);
        }

        /// <summary>
        /// The prefix keeps the two windows' buttons apart, for example "BlueprintsShowBiomass" and
        /// "BiodomeShowBiomass".
        /// </summary>
        private static GameObject SwitchButtons(GameObject _parent, string _prefix)
        {
            ButtonsSwitchBlueprints switches = Go(_prefix + "Switch", _parent).AddComponent<ButtonsSwitchBlueprints>();
            Button(_prefix + "ShowTerraformation", switches.gameObject, switches.DisplayTerraformation);
            Button(_prefix + "ShowBiomass", switches.gameObject, switches.DisplayBiomass);
            return switches.gameObject;
        }

        /// <summary>The row of groups a world unit unlocks, scrolled with two arrows (UNITLeft, UNITRight).</summary>
        private static void Unlockables(GameObject _parent, DataConfig.WorldUnitType _unit)
        {
            UnlockablesGraph graph = Go("Unlockables" + _unit, _parent).AddComponent<UnlockablesGraph>();
            graph.worldUnitType = _unit;
            graph.unitLabel = Text("Unit", graph.gameObject);
            graph.unitValue = Text("Value", graph.gameObject);
            graph.arrowLeft = ButtonWith<bool>(_unit + "Left", graph.gameObject, graph.ClickOnceArrow, false).gameObject;
            graph.arrowRight = ButtonWith<bool>(_unit + "Right", graph.gameObject, graph.ClickOnceArrow, true).gameObject;
            Wire(graph);
        }

        private static void Energy(GameObject _windows)
        {
            UiWindowEnergy energy = Window<UiWindowEnergy>(_windows, "EnergyWindow", "UI_Energy");
            GameObject go = energy.gameObject;
            // Producing holds the three value texts and is also the only object hidden when there
            // is no energy. NoEnergy is the only object shown in its place.
            GameObject producing = Go("Producing", go);
            energy.increaseValue = Text("Production", producing);
            energy.decreaseValue = Text("Consumption", producing);
            energy.generationValue = Text("Balance", producing);
            energy.toHideIfNoEnergy = new List<GameObject> { producing };
            GameObject noEnergy = Go("NoEnergy", go);
            Text("NoEnergyText", noEnergy, "UI_object_no_energy");
            energy.toShowNoEnergy = new List<GameObject> { noEnergy };
            Text("ProductionTitle", go, "UI_Energy_Production");
            energy.listGridProduction = Grid("ProductionList", go);
            Text("ConsumptionTitle", go, "UI_Energy_Consumption");
            energy.listGridConsumption = Grid("ConsumptionList", go);
            Wire(energy);
        }

        private static void Logistics(GameObject _windows)
        {
            // Drone1 is the only drone group listed. The three grids start empty.
            UiWindowLogistics logistics = Window<UiWindowLogistics>(_windows, "LogisticsWindow", "UI_Logistics");
            logistics.dronesGroups = GameData.Groups("Drone1");
            logistics.gridDrones = Grid("Drones", logistics.gameObject);
            logistics.gridSupply = Grid("SupplyList", logistics.gameObject);
            logistics.gridDemand = Grid("DemandList", logistics.gameObject);
            Wire(logistics);
        }

        /// <summary>
        /// The map: its camera, zoom and move buttons and the rocket tiers (RocketMap1 to RocketMap4). The first tier also
        /// stands for the map information and for the drones on the map.
        /// </summary>
        private static void Map(GameObject _windows)
        {
            UiWindowMap map = Window<UiWindowMap>(_windows, "MapWindow", "UI_Map");
            GameObject go = map.gameObject;
            GroupData mapRocket = GameData.Group("RocketMap1");
            map.groupRocketMapT1 = mapRocket;
            map.groupRocketMapT2 = GameData.Group("RocketMap2");
            map.groupRocketMapT3 = GameData.Group("RocketMap3");
            map.groupRocketMapT4 = GameData.Group("RocketMap4");
            map.groupRocketInformations1 = mapRocket;
            map.groupRocketDrones = mapRocket;
            // The map camera sits outside the window, 1000 above the origin. The Euler x of 90
            // pitches it to look straight down, and its object starts inactive.
            GameObject mapCamera = Go("MapCamera");
            mapCamera.transform.position = new Vector3(0f, 1000f, 0f);
            mapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            map.cameraMap = mapCamera.AddComponent<Camera>();
            mapCamera.SetActive(false);
            map.rocket2Icon = Go("Rocket2Icon", go);
            map.rocket3Icon = Go("Rocket3Icon", go);
            map.rocket4Icon = Go("Rocket4Icon", go);
            foreach (GameObject icon in new[] { map.rocket2Icon, map.rocket3Icon, map.rocket4Icon })
            {
                icon.AddComponent<Image>();
            }
            map.cameraView = Go("CameraView", go);
            map.noCameraView = Go("NoCameraView", go);
            Text("NoCameraText", map.noCameraView, "GROUP_NAME_RocketMap1");
            // Zoom gets true for in and false for out. Among the arrows, right and up pass true,
            // and left and down pass false.
            ButtonWith<bool>("MapZoomIn", map.cameraView, map.OnChangeZoom, true);
            ButtonWith<bool>("MapZoomOut", map.cameraView, map.OnChangeZoom, false);
            map.moveArrowsObject = Go("MoveArrows", map.cameraView);
            ButtonWith<bool>("MapLeft", map.moveArrowsObject, map.OnChangeLeftRight, false);
            ButtonWith<bool>("MapRight", map.moveArrowsObject, map.OnChangeLeftRight, true);
            ButtonWith<bool>("MapUp", map.moveArrowsObject, map.OnChangeUpDown, true);
            ButtonWith<bool>("MapDown", map.moveArrowsObject, map.OnChangeUpDown, false);
            map.minIndicatorY = -200f;
            map.maxIndicatorY = 200f;
            Wire(map);
        }

        private static void Messages(GameObject _windows)
        {
            UiWindowMessages messages = Window<UiWindowMessages>(_windows, "MessagesWindow", "UI_Messages");
            GameObject go = messages.gameObject;
            // The cast throws InvalidCastException if the Antenna1 group is not a
            // GroupDataConstructible.
            messages.groupAntenna = (GroupDataConstructible)GameData.Group("Antenna1");
            messages.maxDistanceWithAntenna = 60f;
            // NoAntenna and MessagesList are the two containers the window switches between. The
            // filter buttons, titles grid and message texts all sit in MessagesList.
            messages.notCloseEnoughContainer = Go("NoAntenna", go);
            Text("NoAntennaText", messages.notCloseEnoughContainer, "GROUP_NAME_Antenna1");
            messages.closeEnoughContainer = Go("MessagesList", go);
            GameObject list = messages.closeEnoughContainer;
            Button("MessagesSpace", list, messages.OnClickTypeFilterSpace);
            Button("MessagesWorld", list, messages.OnClickTypeFilterWorld);
            messages.messagesTitleBlockGrid = Grid("MessageTitles", list);
            messages.textContent = Text("MessageText", list);
            messages.yearContent = Text("MessageDate", list);
            Wire(messages);
        }

        private static void Reader(GameObject _windows)
        {
            // All three placeholders start empty.
            UiWindowReader reader = Window<UiWindowReader>(_windows, "ReaderWindow", "UI_message_read");
            reader.textPlaceholder = Text("ReaderText", reader.gameObject);
            reader.datePlaceholder = Text("ReaderDate", reader.gameObject);
            reader.fromPlaceholder = Text("ReaderFrom", reader.gameObject);
            Wire(reader);
        }

        /// <summary>The rockets in orbit, listed by group, over a view of the planet and the rockets around it.</summary>
        private static void Rockets(GameObject _windows)
        {
            // The generation rockets are the ones SkyEvents launches for meteo events, less
            // RocketMap1, which is listed here with the other map rockets.
            UiWindowRockets rockets = Window<UiWindowRockets>(_windows, "RocketsWindow", "UI_Rockets");
            GameObject go = rockets.gameObject;
            rockets.rocketsGenerationGroups = GameData.Groups("RocketOxygen1", "RocketHeat1", "RocketPressure1", "RocketPlants1", "RocketInsects1");
            rockets.rocketsOtherGroups = GameData.Groups("RocketMap1", "RocketMap2", "RocketMap3", "RocketMap4");
            rockets.gridGenerationRockets = Grid("GenerationRockets", go);
            rockets.gridOtherRockets = Grid("OtherRockets", go);
            SpaceViewHandler space = Go("SpaceView", go).AddComponent<SpaceViewHandler>();
            space.mainContainer = Go("Space", space.gameObject);
            space.rocketIconsContainer = Go("RocketIcons", space.mainContainer);
            space.rocketIconTemplate = Go("RocketIcon", space.mainContainer);
            space.rocketIconTemplate.AddComponent<Image>();
            rockets.spaceViewHandler = space;
            IntroChangePlanet planet = Go("Planet", space.mainContainer).AddComponent<IntroChangePlanet>();
            planet.planet = PlanetPart("PlanetSurface", planet.gameObject);
            planet.atmosphere = PlanetPart("PlanetAtmosphere", planet.gameObject);
            // Sets five stage fields of the planet changer by name, each given as a name and value
            // pair.
            GameData.SetAll(planet, ("stageBlueSky", GameData.Stage("BlueSky")), ("stageClouds", GameData.Stage("Clouds")),
                ("stageWater", GameData.Stage("Water")), ("stageMoss", GameData.Stage("Moss")), ("stageTrees", GameData.Stage("Trees")));
            rockets.planetChanger = planet;
            Wire(rockets);
        }

        /// <summary>
        /// The material is loaded from "Art/" plus the object's name, so "PlanetSurface" loads
        /// "Art/PlanetSurface". It is given as a one-element array.
        /// </summary>
        private static MeshRenderer PlanetPart(string _name, GameObject _parent)
        {
            MeshRenderer renderer = Go(_name, _parent).AddComponent<MeshRenderer>();
            renderer.sharedMaterials = new[] { Resources.Load<Material>("Art/" + _name) };
            return renderer;
        }

        /// <summary>The other teleporters as a list of clickable destinations (UiClickList rows named TeleporterDestination).</summary>
        private static void Teleporter(GameObject _windows)
        {
            UiWindowTeleporter teleporter = Window<UiWindowTeleporter>(_windows, "TeleporterWindow", "UI_Teleporter");
            GameObject go = teleporter.gameObject;
            teleporter.teleporterGroup = GameData.Group("Teleporter1");
            UiClickList clickList = Go("Destinations", go).AddComponent<UiClickList>();
            clickList.grid = Go("DestinationsGrid", clickList.gameObject);
            clickList.itemTemplate = Go("TeleporterDestination", clickList.gameObject);
            Text("DestinationName", clickList.itemTemplate);
            teleporter.uiClickList = clickList;
            teleporter.alertNoFuel = Go("NoFuel", go);
            Text("NoFuelText", teleporter.alertNoFuel, "UI_object_no_energy");
            teleporter.alertNoTeleporter = Go("NoTeleporter", go);
            Text("NoTeleporterText", teleporter.alertNoTeleporter, "GROUP_NAME_Teleporter1");
            teleporter.uiGroupList = GroupList("TeleporterGroups", go);
            Wire(teleporter);
            clickList.itemTemplate.SetActive(false);
            teleporter.alertNoFuel.SetActive(false);
        }

        /// <summary>The text of an object, typed in TextInputField; each change goes to the object.</summary>
        private static void TextInput(GameObject _windows)
        {
            UiWindowTextInput textInput = Window<UiWindowTextInput>(_windows, "TextInputWindow", "UI_Text");
            textInput.inputField = Add<TMP_InputField>(Go("TextInputField", textInput.gameObject));
            // The listener is bound with no fixed argument, so each change of the field passes its
            // text to OnChangeText.
            textInput.inputField.onValueChanged.AddPersistentListener(textInput.OnChangeText);
            Wire(textInput);
        }

        /// <summary>
        /// The trade: with the rocket on site, the goods to buy (UiGroupLine rows with Plus and Minus), their cost and
        /// the launch button (TradeLaunch); with the rocket away, the time before it returns. The items that sell for
        /// tokens are listed below.
        /// </summary>
        private static void Trade(GameObject _windows)
        {
            UiWindowTrade trade = Window<UiWindowTrade>(_windows, "TradeWindow", "UI_Trade");
            GameObject go = trade.gameObject;
            trade.uiRocketOnSite = Go("RocketOnSite", go);
            GameObject onSite = trade.uiRocketOnSite;
            ScrollRect scroll = Add<ScrollRect>(Go("TradeScroll", onSite));
            scroll.content = (RectTransform)Grid("TradeGoods", scroll.gameObject).transform;
            trade.currentTokens = Text("CurrentTokens", onSite);
            trade.costTokens = Text("CostTokens", onSite);
            trade.inventoryValue = Text("InventoryValue", onSite);
            trade.buttonLaunch = Button("TradeLaunch", onSite, trade.OnClickSendTradeRocket);
            trade.uiRocketOffSite = Go("RocketAway", go);
            // ReturnIn and CurrentTokensAway sit under RocketAway, the container used while the
            // rocket is away.
            trade.textReturnIn = Text("ReturnIn", trade.uiRocketOffSite);
            trade.currentTokensOffline = Text("CurrentTokensAway", trade.uiRocketOffSite);
            trade.groupListForValuables = GroupList("Valuables", go);
            Wire(trade);
        }

        private static void ColorPicker(GameObject _windows)
        {
            // The hex field is not kept in a variable. The next line finds it again as the first
            // TMP_InputField under the picker, which is ColorHex since it is the only one added
            // there.
            UiWindowColorPicker colorPicker = Window<UiWindowColorPicker>(_windows, "ColorPickerWindow", "UI_Color");
            ColorPicker picker = Go("ColorPicker", colorPicker.gameObject).AddComponent<ColorPicker>();
            Add<TMP_InputField>(Go("ColorHex", picker.gameObject));
            picker.GetComponentInChildren<TMP_InputField>().gameObject.AddComponent<HexColorField>().hsvpicker = picker;
            Wire(colorPicker);
        }

        /// <summary>The feedback form: FeedbackTitle and FeedbackDescription typed in, FeedbackSend.</summary>
        private static void Feedback(GameObject _windows)
        {
            UiWindowFeedback feedback = Window<UiWindowFeedback>(_windows, "FeedbackWindow", "Feedback_Title");
            // The form holds the title and description fields. The send button is made with no
            // click action of its own here.
            TrelloForm form = Go("FeedbackForm", feedback.gameObject).AddComponent<TrelloForm>();
            form.form = Go("FeedbackPanel", form.gameObject);
            form.titleInput = Add<TMP_InputField>(Go("FeedbackTitle", form.form));
            form.descriptionInput = Add<TMP_InputField>(Go("FeedbackDescription", form.form));
            form.sendButton = Button("FeedbackSend", form.form, null);
            Wire(feedback);
        }

        /// <summary>
        /// The genetics machines (DNA manipulator, incubator, oven): their inventory, the analyse, sequence and cancel
        /// buttons, a spinner while analysing, and the groups the incubator shows for eggs and larvae.
        /// </summary>
        private static void Genetics(GameObject _windows)
        {
            // Larvae1, FishEgg1 and AmphibianEgg1 are the groups the incubator shows. The spinner
            // fills by itself from the start at a speed of 0.02.
            UiWindowGenetics genetics = Window<UiWindowGenetics>(_windows, "GeneticsWindow", "UI_Genetics");
            GameObject go = genetics.gameObject;
            genetics.groupLarvae = GameData.Group("Larvae1");
            genetics.groupEgg = GameData.Group("FishEgg1");
            genetics.groupAmphibiansEgg = GameData.Group("AmphibianEgg1");
            genetics.buttonAnalyze = Button("GeneticsAnalyze", go, genetics.Analyse).gameObject;
            genetics.buttonCraft = Button("GeneticsSequence", go, genetics.StartCraftProcess).gameObject;
            genetics.buttonCancelCraft = Button("GeneticsCancel", go, genetics.CancelCraftProcess).gameObject;
            genetics.dnaLoading = Go("Analysing", go);
            genetics.dnaLoading.AddComponent<Image>();
            ImageAutoFill autoFill = genetics.dnaLoading.AddComponent<ImageAutoFill>();
            autoFill.autoStart = true;
            autoFill.speedFill = 0.02f;
            genetics.sequencingAnimationContainer = Go("Sequencing", go);
            Text("SequencingText", genetics.sequencingAnimationContainer, "UI_Sequence");
            genetics.resultNoMatch = Go("NoMatch", go);
            Text("NoMatchText", genetics.resultNoMatch, "UI_NoMatch");
            genetics.textGrowth = Text("Growth", go);
            // Container is called last. It adds the inventories, group loading and settings, and
            // wires the window through its UiWindowContainer type.
            Container(genetics);
        }

        /// <summary>What an auto-crafter or a recipe converter makes, chosen in its group selector (GroupSelectorOpen).</summary>
        private static void GroupSelector(GameObject _windows)
        {
            // Its title uses the same id as its auto-crafter text, "AutoCrafter_use".
            UiWindowGroupSelector selector = Window<UiWindowGroupSelector>(_windows, "GroupSelectorWindow", "AutoCrafter_use");
            GameObject go = selector.gameObject;
            // Qualified because this class's own GroupSelector(GameObject) shares the name.
            // Members of the enclosing class take precedence over using static imports, so an
            // unqualified call would not reach the WindowPrefabs part.
            selector.groupSelector = WindowPrefabs.GroupSelector("GroupSelector", go);
            selector.textAutoCrafterContainer = Go("AutoCrafterText", go);
            Text("AutoCrafterUse", selector.textAutoCrafterContainer, "AutoCrafter_use");
            selector.textOreExtractorContainer = Go("OreExtractorText", go);
            Text("OreExtractorUse", selector.textOreExtractorContainer, "UI_Open");
            selector.groupListOreExtractor = GroupList("InRange", go);
            selector.loadingAutoCrafterImage = Go("AutoCrafterLoading", go).AddComponent<Image>();
            Container(selector);
        }

        /// <summary>The development window of the balancing: the water volumes' stages, the stages' values and the unlocks.</summary>
        private static void Balancing(GameObject _windows)
        {
            // The empty title id leaves the title text empty and without a LocalizedText.
            UiWindowBalancing balancing = Window<UiWindowBalancing>(_windows, "BalancingWindow", "");
            GameObject go = balancing.gameObject;
            balancing.waterInfos = Text("WaterInfos", go);
            balancing.terraStageMoreInfos = Text("StagesInfos", go);
            // Lists every stage that GameData.stageIds names, in that order, each turned into its
            // stage by GameData.Stage.
            balancing.terraStagesToList = GameData.stageIds.Select(GameData.Stage).ToList();
            foreach (DataConfig.WorldUnitType unit in new[] { DataConfig.WorldUnitType.Terraformation, DataConfig.WorldUnitType.Heat,
                DataConfig.WorldUnitType.Pressure, DataConfig.WorldUnitType.Oxygen })
            {
                // Makes one graph for each of the four units, named for example "BalancingHeat",
                // each with its own empty unit label.
                BalancingGraph graph = Go("Balancing" + unit, go).AddComponent<BalancingGraph>();
                graph.worldUnitType = unit;
                graph.unitLabel = Text("Unit", graph.gameObject);
                Wire(graph);
            }
            Wire(balancing);
        }

        /// <summary>The notice that development builds open once loaded (UiWindowGeneric of type DevBranch).</summary>
        private static void DevBranch(GameObject _windows)
        {
            UiWindowGeneric devBranch = Window<UiWindowGeneric>(_windows, "DevBranchWindow", "");
            devBranch.uiType = DataConfig.UiType.DevBranch;
            Text("DevBranchText", devBranch.gameObject);
            Wire(devBranch);
        }

        /// <summary>
        /// The icons that the open windows show (an image with a sprite, not transparent), one a line as "part of the
        /// window > parent/name: [sprite]": the items of an inventory, the recipes of a craft window, the
        /// constructibles, the groups of a list; and the map's view: where it is centred and the markers in it.
        /// GameHost.ScreenTexts adds them to the texts.
        /// </summary>
        public static List<string> ShownIcons()
        {
            List<string> icons = new List<string>();
            foreach (Image image in Object.FindObjectsOfType<Image>())
            {
                UiWindow window = image.GetComponentInParent<UiWindow>();
                // Skips images with no UiWindow above them, the window's own image, disabled
                // images, images with no sprite and fully transparent ones.
                if (window == null || image.transform == window.transform || !image.enabled || image.sprite == null || image.color.a <= 0f) { continue; }
                Transform part = image.transform;
                // Climbs to the window's direct child. The window is an ancestor, so the loop
                // ends.
                while (part.parent != window.transform)
                {
                    part = part.parent;
                }
                // For MapWindow/Chips/Slot/Icon the line reads "Chips > Slot/Icon: [sprite]". For
                // MapWindow/Grid/Icon, Grid is the parent, so the prefix is dropped. For an image
                // directly under the window, part stays the image, giving "Icon > MapWindow/Icon".
                string where = part == image.transform.parent ? "" : part.name + " > ";
                // An alpha above 0 but below 1 marks the icon as dimmed; an alpha of 0 was already
                // skipped.
                string dimmed = image.color.a < 1f ? ", dimmed" : "";
                icons.Add(where + image.transform.parent.name + "/" + image.gameObject.name + ": [" + image.sprite.name + dimmed + "]");
            }
            UiWindowMap map = Object.FindObjectOfType<UiWindowMap>();
            // Checks the Camera component's enabled flag, not whether its object is active.
            if (map != null && map.cameraMap.enabled)
            {
                Vector3 centre = map.cameraMap.transform.position;
                float size = map.cameraMap.orthographicSize;
                // With the camera at 120, 1000, -40 and a size of 100, this reads "MapView:
                // 120:-40, 100 m around".
                icons.Add("MapView: " + Mathf.RoundToInt(centre.x) + ":" + Mathf.RoundToInt(centre.z) + ", " + size + " m around");
                foreach (MapMarker marker in Object.FindObjectsOfType<MapMarker>())
                {
                    Vector3 at = marker.transform.position;
                    // Keeps markers inside the square that reaches size either way from the centre
                    // in x and z. With centre 0:0 and size 100, a marker at 80:-120 is dropped,
                    // since 120 is over 100.
                    if (Mathf.Abs(at.x - centre.x) <= size && Mathf.Abs(at.z - centre.z) <= size)
                    {
                        // A marker whose icon has no sprite prints as "[]", because the null name
                        // adds nothing to the string.
                        icons.Add("MapView > MapMarker: [" + marker.iconContainer.sprite?.name + "] at " + Mathf.RoundToInt(at.x) + ":" + Mathf.RoundToInt(at.z));
                    }
                }
            }
            return icons;
        }
    }
}
