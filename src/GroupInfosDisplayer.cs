/*
 * Builds an info panel for one group: name, description, recipe ingredients with backpack
 * availability, click actions, world-unit generation, unlock threshold, multipliers, item stats,
 * trade value, player effect, category icon and a blueprint preview. Show fills each block
 * according to the switches object and the group's subtype, then places the panel at the pointer.
 * Because new texts change block sizes, Show re-enables the component so that LateUpdate forces
 * one layout rebuild of the listed rect transforms and then disables itself. The ingredient slots
 * must be cached by Init before Show walks them, and Show calls Init itself.
 */
using System.Collections.Generic;
using static SpaceCraft.DataConfig;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class GroupInfosDisplayer : MonoBehaviour
    {
        public TextMeshProUGUI nameText;

        public GridLayoutGroup grid;

        public RectTransform containerRectTransform;

        public GameObject descriptionBlock;

        public TextMeshProUGUI descriptionText;

        public GameObject actionsBlock;

        public TextMeshProUGUI actionsText;

        public GameObject unitsBlock;

        public TextMeshProUGUI unitsText;

        public GameObject unlockablesBlock;

        public TextMeshProUGUI unlockableText;

        public GameObject multipliersBlock;

        public TextMeshProUGUI multipliersText;

        public GameObject infosBlock;

        public TextMeshProUGUI infosText;

        public GameObject tradeBlock;

        public TextMeshProUGUI tradeText;

        public GameObject effectBlock;

        public TextMeshProUGUI effectText;

        public GameObject categoryBlock;

        public Image categoryImage;

        public GameObject imageBlock;

        public Image imageImage;

        /// <summary>
        /// Layouts rebuilt in list order by LateUpdate after each Show.
        /// </summary>
        public List<RectTransform> rectTransformToRefresh;

        /// <summary>
        /// Ingredient slots found under the grid. Their count caps how many recipe ingredients can
        /// be displayed.
        /// </summary>
        private List<GroupDisplayer> groupDisplayers;

        private void Start()
        {
            Init();
            // Turning the component off keeps LateUpdate from running until Show turns it on
            // again.
            base.enabled = false;
        }

        /// <summary>
        /// Caches the slots only once. A non-empty list returns early, so slots added to the grid
        /// later are never picked up, while an empty result is searched again on the next call.
        /// </summary>
        public void Init()
        {
            if (groupDisplayers != null && groupDisplayers.Count != 0)
            {
                return;
            }
            groupDisplayers = new List<GroupDisplayer>(grid.GetComponentsInChildren<GroupDisplayer>());
        }

        public void Show(Vector2 _pointerPosition, Group _group, GroupInfosDisplayerBlocksSwitches _blocksSwitches)
        {
            // Hides the panel while it is refilled. It is shown again at the end of Show.
            base.gameObject.SetActive(false);
            Init();
            WorldUnitsHandler manager = Managers.GetManager<WorldUnitsHandler>();
            nameText.text = Readable.GetGroupName(_group);
            string groupDescription = Readable.GetGroupDescription(_group);
            descriptionText.text = groupDescription;
            // The block follows its switch, but it is forced off when the description is null or
            // empty.
            descriptionBlock.SetActive(_blocksSwitches.showDescription);
            if (groupDescription == null || groupDescription == "")
            {
                descriptionBlock.SetActive(false);
            }
            if (_blocksSwitches.showRecipe)
            {
                // The backpack status list is read by the same index as the ingredient list. For
                // example, 3 ingredients and 5 slots fill slots 0 to 2 and hide slots 3 and 4.
                // Ingredients beyond the slot count are not shown.
                List<Group> ingredientsGroupInRecipe = _group.GetRecipe().GetIngredientsGroupInRecipe();
                List<bool> ingredientsInBackpack = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack()
                    .GetInventory().ItemsContainsStatus(ingredientsGroupInRecipe);
                int ingredientIndex = 0;
                foreach (GroupDisplayer groupDisplayer in groupDisplayers)
                {
                    if (ingredientIndex < ingredientsGroupInRecipe.Count)
                    {
                        // A slot is greyed only when availability display is on and the backpack
                        // lacks that ingredient.
                        bool isMissing = _blocksSwitches.showIngredientsAvailibility && !ingredientsInBackpack[ingredientIndex];
                        groupDisplayer.SetGroupAndUpdateDisplay(ingredientsGroupInRecipe[ingredientIndex], isMissing, true);
                        groupDisplayer.gameObject.SetActive(true);
                    }
                    else
                    {
                        groupDisplayer.gameObject.SetActive(false);
                    }
                    ingredientIndex++;
                }
                grid.gameObject.SetActive(true);
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
            // Item actions: token-acquiring items get their own message, any other usable type
            // that isn't the enum's zero value gets the generic message, and the zero value hides
            // the block. Constructibles get the buildable text instead.
            actionsBlock.SetActive(_blocksSwitches.showActions);
            actionsText.text = "";
            if (_group is GroupItem)
            {
                if (((GroupItem)_group).GetUsableType() == UsableType.AquireTokens)
                {
                    actionsText.text = Localization.GetLocalizedString("UI_ClickGainTokens");
                }
                else if (((GroupItem)_group).GetUsableType() != 0)
                {
                    actionsText.text = Localization.GetLocalizedString("UI_ClickUsable");
                }
                else
                {
                    actionsBlock.SetActive(value: false);
                }
            }
            if (_group is GroupConstructible)
            {
                actionsText.text = Localization.GetLocalizedString("Ui_clickbuildable");
            }
            // Starts hidden. It appears only for a constructible with at least one non-zero unit
            // generation, and each such unit adds one line.
            unitsBlock.SetActive(value: false);
            if (_blocksSwitches.showUnits)
            {
                unitsText.text = "";
                if (_group is GroupConstructible)
                {
                    GroupConstructible groupConstructible = (GroupConstructible)_group;
                    foreach (WorldUnit worldUnit in manager.GetAllWorldUnits())
                    {
                        WorldUnitType unitType = worldUnit.GetUnitType();
                        if (groupConstructible.GetGroupUnitGeneration(unitType) != 0f)
                        {
                            unitsText.text = unitsText.text + Readable.GetReadableUnitGeneration(unitType, groupConstructible.GetGroupUnitGeneration(unitType)) + "\n";
                        }
                    }
                    if (unitsText.text != "")
                    {
                        unitsBlock.SetActive(value: true);
                    }
                }
            }
            unlockablesBlock.SetActive(_blocksSwitches.showUnlockables);
            if (_blocksSwitches.showUnlockables)
            {
                unlockableText.text = Localization.GetLocalizedString("UI_UNLOCK_AT") + " : ";
                float unlockingValue = _group.GetUnlockingInfos().GetUnlockingValue();
                WorldUnitType worldUnit = _group.GetUnlockingInfos().GetWorldUnit();
                // Formats the threshold with the unit it is measured in. With the full-unit switch
                // on, the same number is also formatted as Terraformation and appended after a
                // dash.
                unlockableText.text = unlockableText.text + manager.GetUnit(worldUnit).GetDisplayStringForValue(unlockingValue);
                if (_blocksSwitches.showUnlockablesFullUnit)
                {
                    unlockableText.text = unlockableText.text + " - " + manager.GetUnit(WorldUnitType.Terraformation).GetDisplayStringForValue(unlockingValue);
                }
            }
            // Each non-zero per-unit multiplier appends a "label : value %" entry, and each entry
            // ends with a TextMeshPro <br> line break.
            multipliersText.text = "";
            if (_blocksSwitches.showMultipliers && _group is GroupItem)
            {
                foreach (WorldUnit worldUnit in manager.GetAllWorldUnits())
                {
                    WorldUnitType unitType = worldUnit.GetUnitType();
                    float groupUnitMultiplier = ((GroupItem)_group).GetGroupUnitMultiplier(unitType);
                    if (groupUnitMultiplier != 0f)
                    {
                        multipliersText.text = multipliersText.text + Readable.GetMultiplerLabel(unitType) + " : ";
                        multipliersText.text = multipliersText.text + groupUnitMultiplier + " %<br>";
                    }
                }
            }
            if (_blocksSwitches.showMultipliers && _group is GroupItem && ((GroupItem)_group).GetItemSubCategory() == ItemSubCategory.FuseProduction)
            {
                // Fuse-production items add a production multiplier equal to the group value
                // divided by 100. For example, a value of 150 shows 1.5.
                multipliersText.text = multipliersText.text + Localization.GetLocalizedString("MULTIPLIER_Production") + " : " + (((GroupItem)_group).GetGroupValue() / 100f);
            }
            // Shown only when its switch is on and at least one multiplier line was written.
            multipliersBlock.SetActive(_blocksSwitches.showMultipliers && multipliersText.text != "");
            infosText.text = "";
            // Stats depend on equipable type, usable type or subcategory. Mining speed is shown as
            // a negative percent, boots speed as a positive percent, and thrust and food values as
            // plain numbers.
            if (_blocksSwitches.showInfos && _group is GroupItem)
            {
                if (((GroupItem)_group).GetEquipableType() == EquipableType.MultiToolMineSpeed)
                {
                    infosText.text = infosText.text + Localization.GetLocalizedString("UI_mining_speed") + " : -" + ((GroupItem)_group).GetGroupValue() + "%";
                }
                if (((GroupItem)_group).GetEquipableType() == EquipableType.BootsSpeed)
                {
                    infosText.text = infosText.text + Localization.GetLocalizedString("UI_boots_speed") + " : +" + ((GroupItem)_group).GetGroupValue() + "%";
                }
                if (((GroupItem)_group).GetEquipableType() == EquipableType.Jetpack)
                {
                    infosText.text = infosText.text + Localization.GetLocalizedString("UI_jetpack_thrust") + " : +" + ((GroupItem)_group).GetGroupValue();
                }
                if (((GroupItem)_group).GetUsableType() == UsableType.Eatable)
                {
                    infosText.text = infosText.text + Localization.GetLocalizedString("UI_eatable_value") + " : " + ((GroupItem)_group).GetGroupValue();
                }
                if (((GroupItem)_group).GetItemSubCategory() == ItemSubCategory.FuseHeat)
                {
                    infosText.text = infosText.text + Localization.GetLocalizedString("UI_eatable_value") + " : " + ((GroupItem)_group).GetGroupValue();
                }
            }
            infosBlock.SetActive(_blocksSwitches.showInfos && infosText.text != "");
            // The trade line appears only for a positive trade value while trading is activated.
            // Otherwise the old text stays but its block is hidden.
            bool showTradeValue = _group.GetTradeValue() > 0 && TokensHandler.GetIsTradingActivated();
            if (showTradeValue)
            {
                tradeText.text = Localization.GetLocalizedString("Tokens_trade_value") + " : " + _group.GetTradeValue() + " " + Localization.GetLocalizedString("Tokens_terratoken_name");
            }
            tradeBlock.SetActive(showTradeValue);
            // Shown only for items that carry an effect on the player, using that effect's
            // localization id.
            bool hasEffect = false;
            if (_group is GroupItem)
            {
                EffectOnPlayer effectOnPlayer = ((GroupItem)_group).GetEffectOnPlayer();
                if (effectOnPlayer != null)
                {
                    effectText.text = Localization.GetLocalizedString(effectOnPlayer.GetLocalizationId());
                    hasEffect = true;
                }
            }
            effectBlock.SetActive(hasEffect);
            // The category icon appears only when the visuals handler returns a sprite for this
            // group.
            Sprite groupItemCategoriesSprite = Managers.GetManager<VisualsResourcesHandler>().GetGroupItemCategoriesSprite(_group);
            categoryBlock.SetActive(value: false);
            if (groupItemCategoriesSprite != null)
            {
                categoryImage.sprite = groupItemCategoriesSprite;
                categoryBlock.SetActive(value: true);
            }
            imageBlock.SetActive(value: false);
            // For an item that unlocks another group, the title becomes the unlocked group's name
            // and the description becomes the BlueprintT1 group's description. The description
            // block is then forced visible even if its switch or the earlier empty check turned it
            // off, and the image block shows the unlocked group's sprite.
            if (_group is GroupItem && ((GroupItem)_group).GetUnlocksGroup() != null)
            {
                Group blueprintGroup = GroupsHandler.GetGroupViaId("BlueprintT1");
                nameText.text = Readable.GetGroupName(((GroupItem)_group).GetUnlocksGroup());
                descriptionText.text = Readable.GetGroupDescription(blueprintGroup);
                descriptionBlock.SetActive(value: true);
                imageBlock.SetActive(value: true);
                imageImage.sprite = ((GroupItem)_group).GetUnlocksGroup().GetImage();
            }
            containerRectTransform.anchoredPosition = _pointerPosition;
            // Pointers low on the panel's space move it up 280 units. For example, y -400 anchors
            // the panel at -120, while y -300 stays where it is.
            if (_pointerPosition.y < -320f)
            {
                containerRectTransform.anchoredPosition += new Vector2(0f, 280f);
            }
            // Lets LateUpdate run once after this frame's changes so the new layout gets applied.
            base.enabled = true;
            base.gameObject.SetActive(value: true);
        }

        /// <summary>
        /// Forces an immediate rebuild of each listed layout, so sizes from the new texts take
        /// effect before the panel is seen. It then disables itself, so it runs once per Show.
        /// </summary>
        private void LateUpdate()
        {
            foreach (RectTransform item in rectTransformToRefresh)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item);
            }
            base.enabled = false;
        }

        /// <summary>
        /// Only deactivates the panel. Its filled content stays until the next Show overwrites it.
        /// </summary>
        public void Hide()
        {
            base.gameObject.SetActive(false);
        }
    }
}
