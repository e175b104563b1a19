/*
 * Fills the game scene's HUD. The handler components sit on one HudHandlers object tagged Manager,
 * and each gets its texts or displayers before it is wired; the same method also builds the
 * compass canvas, the early-access popups and the world-value texts, and sets up the visuals
 * toggler and visuals resources. Build looks up things made elsewhere: a UiWindowPause under the
 * HUD, the camera tagged MainCamera with its MultiToolScreen, MultiToolMine and WorldCamera
 * children, a VisualsToggler and a VisualsResourcesHandler. So it must run after the player, the
 * managers and the windows exist, or those lookups return null and the calls on them fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;
using static SpaceCraft.Host.WindowPrefabs;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The HUD of the game scene: the managers that show texts over the game (BaseHudHandler, DisplayersHandler with
    /// its displayers, PopupsHandler), the compass on its own canvas (CanvasCompass), the alerts, the world values, and
    /// what the visuals toggler and the visuals resources point to.
    /// </summary>
    public static class Hud
    {
        /// <summary>
        /// These are the world values the HUD shows, in display order. Build gives each one a text
        /// named "Hud" followed by the value's name.
        /// </summary>
        private static readonly DataConfig.WorldUnitType[] hudUnits =
        {
            DataConfig.WorldUnitType.Terraformation, DataConfig.WorldUnitType.Oxygen, DataConfig.WorldUnitType.Heat,
            DataConfig.WorldUnitType.Pressure, DataConfig.WorldUnitType.Biomass, DataConfig.WorldUnitType.Energy
        };

        public static void Build(GameObject _hud)
        {
            GameObject handlers = Go("HudHandlers", _hud);
            handlers.tag = "Manager";
            BaseHudHandler baseHud = handlers.AddComponent<BaseHudHandler>();
            baseHud.hoverText = Text("HoverText", _hud);
            baseHud.textPositionDecoration = Text("Position", _hud);
            baseHud.textBottomRight = Text("Version", _hud);
            Wire(baseHud);

            DisplayersHandler displayers = handlers.AddComponent<DisplayersHandler>();
            displayers.groupInfosDisplayer = GroupInfos(_hud);
            GameObject world = Go("WorldDisplayers");
            // The four world displayers each get their own canvas under WorldDisplayers, which is
            // created without _hud as its parent.
            displayers.itemWorldDisplayer = ItemWorldDisplayer(world);
            displayers.iconWorldDisplayer = Add<IconWorldDisplayer>(Canvas("IconWorldDisplayer", world));
            displayers.textWorldDisplayer = Add<TextWorldDisplayer>(Canvas("TextWorldDisplayer", world));
            displayers.builderDisplayer = Add<BuilderDisplayer>(Canvas("BuilderDisplayer", world));
            displayers.informationsDisplayer = Make<InformationsDisplayer>("Informations", _hud);
            Wire(displayers);
            // These two start hidden. They are switched off only after Wire(displayers), once the
            // handler already holds them.
            displayers.iconWorldDisplayer.gameObject.SetActive(false);
            displayers.textWorldDisplayer.gameObject.SetActive(false);

            PopupsHandler popups = handlers.AddComponent<PopupsHandler>();
            GameObject popupCanvas = Canvas("Popups", _hud);
            popups.popupDisplayer = Make<PopupDisplayer>("Popup", popupCanvas);
            Wire(popups);
            popups.popupDisplayer.gameObject.SetActive(false);

            GameObject compassCanvas = Canvas("CompassCanvas", _hud);
            compassCanvas.tag = "Manager";
            // The compass canvas is tagged Manager like the handlers, and its image is a RawImage
            // on a Compass object inside that same canvas.
            Add<CanvasCompass>(compassCanvas).compass = Add<RawImage>(Go("Compass", compassCanvas));
            Add<AlertNoEnergy>(handlers);
            Add<AlertUnlockables>(handlers);

            // The true argument includes inactive children, so a pause window that is hidden at
            // this point is still found. The feedback and wishlist popup buttons call its
            // OnFeedback and OnWhishlist.
            UiWindowPause pause = _hud.GetComponentInChildren<UiWindowPause>(true);
            CanvasEarlyAccess earlyAccess = Go("EarlyAccess", _hud).AddComponent<CanvasEarlyAccess>();
            earlyAccess.feedbackPopup = Popup("FeedbackPopup", earlyAccess.gameObject, pause.OnFeedback);
            Text("FeedbackPopupText", earlyAccess.feedbackPopup.gameObject, "Feedback_Title");
            earlyAccess.wishlistPopup = Popup("WishlistPopup", earlyAccess.gameObject, pause.OnWhishlist);
            // The wishlist prompt comes back every 600 seconds; a typed "wait 600" runs
            // GameHost.Wait, which is 12000 frames of 0.05 s.
            earlyAccess.bringWishlistPopupEveryXSecs = 600f;

            WorldUnitsDisplayer values = Make<WorldUnitsDisplayer>("WorldUnits", _hud);
            values.updateInterval = 1f;
            // textFields and correspondingUnit are appended in step, so each text shares its index
            // with its unit. Starting from empty lists, HudTerraformation is index 0, HudOxygen
            // index 1, and so on up to HudEnergy at index 5.
            foreach (DataConfig.WorldUnitType unit in hudUnits)
            {
                values.textFields.Add(Text("Hud" + unit, values.gameObject));
                values.correspondingUnit.Add(unit);
            }

            VisualsToggler toggler = UnityEngine.Object.FindObjectOfType<VisualsToggler>();
            toggler.uisToHide = new List<GameObject> { _hud };
            Transform camera = GameObject.FindWithTag("MainCamera").transform;
            // Only the screen and mine tools are listed here. MultiToolLight, also under the
            // camera, is not among the hand objects to hide.
            toggler.handObjectsToHide = new List<GameObject> { camera.Find("MultiToolScreen").gameObject, camera.Find("MultiToolMine").gameObject };
            toggler.cameraWorldUi = camera.Find("WorldCamera").gameObject;

            VisualsResourcesHandler visuals = UnityEngine.Object.FindObjectOfType<VisualsResourcesHandler>();
            // Every unit type is listed in Enum.GetValues order, and the sprite at the same index
            // is loaded from "Art/Unit" plus the type's name, for example Heat from
            // "Art/UnitHeat". A missing asset gives a null entry, so the two lists stay aligned.
            visuals.unitTypes = Enum.GetValues(typeof(DataConfig.WorldUnitType)).Cast<DataConfig.WorldUnitType>().ToList();
            visuals.unitSprites = visuals.unitTypes.Select(unit => Resources.Load<Sprite>("Art/Unit" + unit)).ToList();
            // The hover highlight's asset: GhostFx keeps a material whose name holds "Hover" during a build's fade.
            visuals.hoverMinableMaterial = Resources.Load<Material>("Art/HoverMinable");
        }

        /// <summary>A popup waiting under the screen's bottom edge, that slides up into view, stays and slides back; its button clicked.</summary>
        private static AnimatedPopup Popup(string _name, GameObject _parent, UnityAction _onClick)
        {
            AnimatedPopup popup = Go(_name, _parent).AddComponent<AnimatedPopup>();
            ((RectTransform)popup.transform).anchoredPosition = new Vector2(0f, -300f);
            popup.targetPosition = new Vector2(0f, -100f);
            popup.animationSpeed = 400f;
            popup.stayTime = 8f;
            // The button is named after its popup, for example FeedbackPopupButton, and that is
            // the name a typed click line matches.
            Button(_name + "Button", popup.gameObject, _onClick);
            return popup;
        }

        /// <summary>The panel that describes a hovered group: each block with its text, the recipe's slots in the grid.</summary>
        private static GroupInfosDisplayer GroupInfos(GameObject _hud)
        {
            GroupInfosDisplayer infos = Go("GroupInfos", _hud).AddComponent<GroupInfosDisplayer>();
            GameObject root = infos.gameObject;
            infos.nameText = Text("GroupName", root);
            infos.grid = Grid("Recipe", root);
            // Six ingredient slots, Ingredient1 to Ingredient6, are made with the recipe grid's
            // object as their parent.
            for (int i = 0; i < 6; i++)
            {
                Add<GroupDisplayer>(Go("Ingredient" + (i + 1), infos.grid.gameObject));
            }
            infos.descriptionBlock = Go("Description", root);
            infos.descriptionText = Text("DescriptionText", infos.descriptionBlock);
            infos.actionsBlock = Go("Actions", root);
            infos.actionsText = Text("ActionsText", infos.actionsBlock);
            infos.unitsBlock = Go("Units", root);
            infos.unitsText = Text("UnitsText", infos.unitsBlock);
            infos.unlockablesBlock = Go("Unlockables", root);
            infos.unlockableText = Text("UnlockableText", infos.unlockablesBlock);
            infos.multipliersBlock = Go("Multipliers", root);
            infos.multipliersText = Text("MultipliersText", infos.multipliersBlock);
            infos.infosBlock = Go("Infos", root);
            infos.infosText = Text("InfosText", infos.infosBlock);
            infos.tradeBlock = Go("Trade", root);
            infos.tradeText = Text("TradeText", infos.tradeBlock);
            infos.effectBlock = Go("Effect", root);
            infos.effectText = Text("EffectText", infos.effectBlock);
            infos.categoryBlock = Go("Category", root);
            infos.categoryImage = Go("CategoryImage", infos.categoryBlock).AddComponent<Image>();
            infos.imageBlock = Go("Image", root);
            infos.imageImage = Go("ImageImage", infos.imageBlock).AddComponent<Image>();
            // The root's transform is cast to RectTransform for both the container and the refresh
            // list, so the root must be a UI object.
            infos.containerRectTransform = (RectTransform)root.transform;
            infos.rectTransformToRefresh = new List<RectTransform> { (RectTransform)root.transform };
            Wire(infos);
            // The panel is hidden only after Wire(infos), with all its fields already set.
            root.SetActive(false);
            return infos;
        }

        /// <summary>The name of the aimed item written out in the world, one character at a time.</summary>
        private static ItemWorldDislpayer ItemWorldDisplayer(GameObject _parent)
        {
            GameObject canvas = Canvas("ItemWorldDisplayer", _parent);
            ItemWorldDislpayer displayer = canvas.AddComponent<ItemWorldDislpayer>();
            displayer.textHelperOneCharAtTime = Add<TextHelperOneCharAtTime>(Text("ItemWorldText", canvas).gameObject);
            Wire(displayer);
            canvas.SetActive(false);
            return displayer;
        }
    }
}
