/*
 * Builds the intro scene and the UI templates it uses: three managers, and one canvas whose Intro
 * component switches between the main menu, save list, loading view, options and prologue
 * subtitle. The same canvas also holds the save selector with its new-game form, the game settings
 * and a hidden scene switcher. Buttons are bound during the build to methods of components made
 * earlier in Build, so each component must exist before the buttons that call it. Save rows,
 * dropdowns, bool buttons and float sliders come from the private builder methods, which are
 * handed to Prefab with a name. GameScene also uses Manager, and OptionsMenu builds the options
 * panel with its two tabs.
 */
using System.Collections.Generic;
using GameOptionsUtility;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The "Intro" scene: main menu, save list with its rows, new-game form with the game settings, and the options.
    /// </summary>
    public static class IntroScene
    {
        public static void Build()
        {
            Make<EventSystem>("EventSystem");
            Manager<SavedDataHandler>("SavedDataHandler");
            StaticDataHandler staticData = Manager<StaticDataHandler>("StaticDataHandler");
            // The static data handler gets the asset loaded from the Resources path
            // StaticAvailableObjects.
            staticData.staticAvailableObjects = Resources.Load<StaticAvailableObjects>("StaticAvailableObjects");
            Manager<WorldUnitsHandler>("WorldUnitsHandler");

            GameObject canvas = Canvas("IntroCanvas");
            GameObject baseContainer = Go("MainMenu", canvas);
            GameObject saveFilesContainer = Go("SaveFiles", canvas);
            // All of Intro's container fields are set before Wire(intro). Its ShowSaveFilesList,
            // ShowOptionsMenu and OnQuit then back the three menu buttons.
            Intro intro = canvas.AddComponent<Intro>();
            intro.baseContainer = baseContainer;
            intro.saveFilesContainer = saveFilesContainer;
            intro.loadingContainer = Go("Loading", canvas);
            Add<TextMeshProUGUI>(Go("LoadingText", intro.loadingContainer)).text = "Loading...";
            intro.optionsMenu = Go("Options", canvas);
            intro.prologueSubtitle = Go("PrologueSubtitle", canvas);
            Wire(intro);
            // Each label gets its text id, for example Menu_Play, through Localized, which needs a
            // TextMeshProUGUI on the button or below it.
            Localized(Button("Play", baseContainer, intro.ShowSaveFilesList), "Menu_Play");
            Localized(Button("OptionsButton", baseContainer, intro.ShowOptionsMenu), "Menu_Options");
            Localized(Button("Quit", baseContainer, intro.OnQuit), "Menu_Quit");
            NewsletterModule newsletter = Go("Newsletter", baseContainer).AddComponent<NewsletterModule>();
            // The email form and the thanks text are separate objects, assigned to the module's
            // toHideAfterSubmit and toShowAfterSubmit.
            newsletter.toHideAfterSubmit = Go("NewsletterForm", newsletter.gameObject);
            newsletter.emailInput = Add<TMP_InputField>(Go("NewsletterEmail", newsletter.toHideAfterSubmit));
            Button("NewsletterSubmit", newsletter.toHideAfterSubmit, newsletter.OnSubmitNewsletter);
            newsletter.toShowAfterSubmit = Go("NewsletterThanks", newsletter.gameObject);
            Add<TextMeshProUGUI>(newsletter.toShowAfterSubmit).text = "Thank you for subscribing!";
            // The options panel and its back button are placed in the Options container that Intro
            // holds as optionsMenu.
            OptionsMenu.Build(intro.optionsMenu);
            Button("BackFromOptions", intro.optionsMenu, intro.ShowMainMenu);

            SaveFilesSelector selector = saveFilesContainer.AddComponent<SaveFilesSelector>();
            selector.filesListContainer = Go("SaveList", saveFilesContainer);
            selector.newGameContainer = Go("NewGame", saveFilesContainer);
            ScrollRect scroll = Add<ScrollRect>(Go("SaveScroll", selector.filesListContainer));
            selector.displayersContainer = Go("SaveRows", scroll.gameObject);
            // The loading container is shared: Intro holds it as loadingContainer, and the
            // selector lists it in toShowOnLoading.
            selector.toShowOnLoading = new List<GameObject> { intro.loadingContainer };
            // SaveFileRow is passed to Prefab, not called here; Prefab receives it together with
            // the name SaveFileDisplayer.
            selector.prefabSaveDisplayer = Prefab("SaveFileDisplayer", SaveFileRow);
            Wire(selector);
            Button("NewGameButton", selector.filesListContainer, selector.OpenNewFile);
            Button("BackFromSaves", selector.filesListContainer, intro.ShowMainMenu);

            GameSettingsUi settingsUi = GameSettings(Go("GameSettings", canvas));
            // This is a copy of the UiDropDownAndHover prefab, renamed GameMode inside the
            // new-game container. Its UiDropDownAndHover sits on the copy's root, where
            // DropDownAndHover adds it.
            UiDropDownAndHover gameMode = Instantiate(Prefab("UiDropDownAndHover", DropDownAndHover), selector.newGameContainer, "GameMode").GetComponent<UiDropDownAndHover>();
            SaveFilesCreateNew createNew = Go("NewGameForm", selector.newGameContainer).AddComponent<SaveFilesCreateNew>();
            createNew.saveFilesSelector = selector;
            createNew.newNameInput = Add<TMP_InputField>(Go("SaveName", selector.newGameContainer));
            createNew.dropDownGameMode = gameMode;
            createNew.gameSettingsUi = settingsUi;
            // The new-game form starts from the preset asset at the Resources path
            // GameModes/Standard.
            createNew.standardGameSettingPreset = Resources.Load<JsonableGameState>("GameModes/Standard");
            Wire(createNew);
            Button("Create", selector.newGameContainer, createNew.CreateNewFile);
            Button("ShowGameSettings", selector.newGameContainer, createNew.OnShowGameSettings);
            Button("CancelNewGame", selector.newGameContainer, selector.AbortCreateNewFile);
            // The new-game container and the settings UI are hidden only after their fields and
            // buttons are in place.
            selector.newGameContainer.SetActive(false);
            settingsUi.gameObject.SetActive(false);

            // This PlayerInput is the one GameHost.SendAction can find while the intro scene is
            // loaded.
            canvas.AddComponent<PlayerInput>();
            canvas.AddComponent<IntroPressKeys>();
            SceneSwitcher switcher = canvas.AddComponent<SceneSwitcher>();
            // The switcher's two canvases are made like IntroCanvas, with no parent given. The
            // button canvas starts hidden, and its SceneButton, bound to OnClickButton, serves as
            // the template.
            switcher.canvasScenesBtn = Canvas("ScenesCanvas");
            switcher.grid = Go("ScenesGrid", switcher.canvasScenesBtn);
            switcher.buttonTemplate = Button("SceneButton", switcher.canvasScenesBtn, switcher.OnClickButton).gameObject;
            switcher.canvasLoading = Canvas("SceneLoadingCanvas");
            Add<TextMeshProUGUI>(Go("SceneLoadingText", switcher.canvasLoading)).text = "Loading scene...";
            switcher.canvasScenesBtn.SetActive(false);
        }

        /// <summary>A button whose label is a LocalizedText of that id, as the menus' labels are.</summary>
        public static Button Localized(Button _button, string _textId)
        {
            // GetComponentInChildren also searches the button itself. If there is no
            // TextMeshProUGUI on it or below it, the call returns null and this line fails.
            Add<LocalizedText>(_button.GetComponentInChildren<TextMeshProUGUI>().gameObject).textId = _textId;
            return _button;
        }

        /// <summary>A manager: its own root object tagged "Manager", where Managers finds it.</summary>
        public static T Manager<T>(string _name, GameObject _parent = null) where T : Component
        {
            GameObject go = Go(_name, _parent);
            go.tag = "Manager";
            return Add<T>(go);
        }

        /// <summary>A copy of a prefab placed in the scene under a name, as the editor places one.</summary>
        public static GameObject Instantiate(GameObject _prefab, GameObject _parent, string _name)
        {
            // Unity names a copy after its prefab with "(Clone)" appended. Renaming the copy gives
            // it a name that GameHost.FindTarget can match, such as GameMode.
            GameObject copy = Object.Instantiate(_prefab, _parent.transform);
            copy.name = _name;
            return copy;
        }

        private static GameSettingsUi GameSettings(GameObject _root)
        {
            GameSettingsUi settingsUi = _root.AddComponent<GameSettingsUi>();
            settingsUi.jsonableGameStatePresests = new List<JsonableGameState>();
            // One preset is loaded per game setting mode, from "GameModes/" plus the mode's name,
            // in Enum.GetValues order, which sorts by value. A mode named Standard would load
            // GameModes/Standard, the same asset the new-game form uses.
            foreach (DataConfig.GameSettingMode mode in System.Enum.GetValues(typeof(DataConfig.GameSettingMode)))
            {
                settingsUi.jsonableGameStatePresests.Add(Resources.Load<JsonableGameState>("GameModes/" + mode));
            }
            settingsUi.dropDownAndHoverGameObject = Prefab("UiDropDownAndHover", DropDownAndHover);
            settingsUi.buttonBoolGameObject = Prefab("UiButtonBool", ButtonBool);
            settingsUi.sliderFloatGameObject = Prefab("UiSliderFloat", SliderFloat);
            settingsUi.warningContainer = Go("Warning", _root);
            Add<LocalizedText>(settingsUi.warningContainer).textId = "Menu_GameSettings_Warning";
            // The warning's text id and its text component sit on the same object.
            Add<TextMeshProUGUI>(settingsUi.warningContainer);
            Wire(settingsUi);
            // buttonValidate and the close button are added after Wire(settingsUi) has run.
            settingsUi.buttonValidate = Button("ValidateSettings", _root, settingsUi.OnClickValidateSettings).gameObject;
            Button("CloseSettings", _root, settingsUi.OnHideGameSettingsUi);
            return settingsUi;
        }

        private static GameObject SaveFileRow()
        {
            GameObject row = UiRoot("SaveFileDisplayer");
            SaveFileDisplayer displayer = row.AddComponent<SaveFileDisplayer>();
            displayer.defaultContainer = Go("Default", row);
            // A row has two views. The default view holds the name, infos, mode, and the open and
            // settings buttons; the confirm-delete view holds the confirm and cancel buttons. The
            // delete icon sits on the row itself, outside both views.
            displayer.confirmDeleteContainer = Go("ConfirmDelete", row);
            displayer.nameText = Add<TextMeshProUGUI>(Go("SaveName", displayer.defaultContainer));
            displayer.informationsText = Add<TextMeshProUGUI>(Go("SaveInfos", displayer.defaultContainer));
            displayer.gameModeText = Add<TextMeshProUGUI>(Go("SaveMode", displayer.defaultContainer));
            Wire(displayer);
            Button("OpenSave", displayer.defaultContainer, displayer.SelectSaveFile);
            Button("SaveSettings", displayer.defaultContainer, displayer.OnClickSettings);
            displayer.deleteIcon = Button("DeleteSave", row, displayer.TryToDeleteSaveFile).gameObject;
            Button("ConfirmDeleteSave", displayer.confirmDeleteContainer, displayer.ConfirmDelete);
            Button("CancelDeleteSave", displayer.confirmDeleteContainer, displayer.CancelDelete);
            return row;
        }

        private static GameObject DropDownAndHover()
        {
            GameObject root = UiRoot("UiDropDownAndHover");
            UiDropDownAndHover dropDown = root.AddComponent<UiDropDownAndHover>();
            // TMP_Dropdown draws its list from the template, which holds a Viewport, a Content and
            // an Item with a Toggle. The dropdown copies that Item for each option, with Item
            // Label as the text it fills.
            TMP_Dropdown tmpDropdown = Add<TMP_Dropdown>(Go("Dropdown", root));
            GameObject template = Go("Template", tmpDropdown.gameObject);
            GameObject item = Go("Item", Go("Content", Go("Viewport", template)));
            Add<Toggle>(item);
            tmpDropdown.template = (RectTransform)template.transform;
            tmpDropdown.itemText = Add<TextMeshProUGUI>(Go("Item Label", item));
            // Changing the selection calls the wrapper's OnSelectionChanged.
            tmpDropdown.onValueChanged.AddPersistentListener(dropDown.OnSelectionChanged);
            Wire(dropDown);
            return root;
        }

        private static GameObject ButtonBool()
        {
            GameObject root = UiRoot("UiButtonBool");
            // UiButtonBool is wired before the Button is added to the same root.
            UiButtonBool buttonBool = root.AddComponent<UiButtonBool>();
            Wire(buttonBool);
            Add<Button>(root).onClick.AddPersistentListener(buttonBool.OnClick);
            return root;
        }

        private static GameObject SliderFloat()
        {
            GameObject root = UiRoot("UiSliderFloat");
            UiSliderFloat slider = root.AddComponent<UiSliderFloat>();
            Wire(slider);
            // slider.slider is read right after Wire, so the wrapper's Slider field must already
            // be set at this point.
            slider.slider.onValueChanged.AddPersistentListener(slider.OnSlide);
            return root;
        }
    }

    /// <summary>The options panel, in the intro and in the game's options window.</summary>
    public static class OptionsMenu
    {
        public static OptionsPanel Build(GameObject _root)
        {
            OptionsPanel panel = _root.AddComponent<OptionsPanel>();
            GameObject general = Go("GeneralTab", _root);
            GameObject controls = Go("ControlsTab", _root);
            // Tab indexes follow this list: 0 is the general tab and 1 is the controls tab, the
            // same numbers passed to OnClickTab below.
            panel.tabsContent = new List<GameObject> { general, controls };
            Button tabGeneral = Button("GeneralTabButton", _root, null);
            tabGeneral.onClick.AddPersistentListener<int>(panel.OnClickTab, 0);
            Button tabControls = Button("ControlsTabButton", _root, null);
            tabControls.onClick.AddPersistentListener<int>(panel.OnClickTab, 1);

            Add<DropDownLanguage>(Go("Language", general));
            // The language text goes under the Language object found under the general tab, the
            // one carrying the DropDownLanguage.
            Add<TextMeshProUGUI>(Go("LanguageText", general.transform.Find("Language").gameObject));
            // Each range gives the minimum and then the maximum: screen shake 0 to 1, brightness
            // -1 to 1, mouse sensitivity 0.005 to 0.1, gamepad sensitivity 0.5 to 10 and field of
            // view 40 to 100.
            Slider<SliderScreenShake>("ScreenShake", general, new Vector2(0f, 1f));
            Slider<SliderBrightness>("Brightness", general, new Vector2(-1f, 1f));
            Slider<SliderMouseSensitivity>("MouseSensitivity", controls, new Vector2(0.005f, 0.1f));
            Slider<SliderGamepadSensitivity>("GamepadSensitivity", controls, new Vector2(0.5f, 10f));
            Slider<SliderFov>("Fov", controls, new Vector2(40f, 100f));
            // One toggle class serves both mouse axes, and isXaxis tells the two apart.
            Add<ToggleMouseAxis>(Go("InvertMouseX", controls)).isXaxis = true;
            Add<ToggleMouseAxis>(Go("InvertMouseY", controls)).isXaxis = false;
            Add<ToggleAutoRun>(Go("AutoRun", controls));
            return panel;
        }

        private static void Slider<T>(string _name, GameObject _parent, Vector2 _parameterRange) where T : MonoBehaviour
        {
            T slider = Add<T>(Go(_name, _parent));
            // The range is written by member name into MinMaxParameterValue through
            // SceneBuilder.Set.
            Set(slider, "MinMaxParameterValue", _parameterRange);
        }
    }
}
