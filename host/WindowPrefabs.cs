using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// The UI prefabs that the windows and the HUD instantiate (group icons, inventory blocks and displayers, group
    /// lines, message titles, map markers, terraform stages), each given to the GameObject fields that point to it,
    /// and the UI parts built the same way in several places (texts, group lists, group selectors).
    /// </summary>
    public static class WindowPrefabs
    {
        /// <summary>Names the prefab of each prefab field; call it before the game scene's objects are wired.</summary>
        public static void Register()
        {
            PrefabForField("groupDisplayerGameObject", GetGroupDisplayer);
            PrefabForField("groupDisplayer", GetGroupDisplayer);
            PrefabForField("terraStageDisplayer", () => Prefab("TerraStageDisplayer", () => Add<TerraStageDisplayer>(UiRoot("TerraStageDisplayer")).gameObject));
            PrefabForField("groupLineGameObject", GetGroupLine);
            PrefabForField("uiGroupLineGameObject", GetGroupLine);
            PrefabForField("messageTitleBlock", () => Prefab("MessageTitleBlock", () => Add<MessageTitleBlock>(UiRoot("MessageTitleBlock")).gameObject));
            PrefabForField("mapMarkerGameObject", () => Prefab("MapMarker", () => Add<MapMarker>(UiRoot("MapMarker")).gameObject));
            PrefabForField("inventoryBlock", () => Prefab("InventoryBlock", InventoryBlock));
            PrefabForField("inventoryDisplayer", () => Prefab("InventoryDisplayer", InventoryDisplayer));
        }

        private static GameObject GetGroupDisplayer()
        {
            return Prefab("GroupDisplayer", () => Add<GroupDisplayer>(UiRoot("GroupDisplayer")).gameObject);
        }

        /// <summary>A line of a group list: icon, name, label and quantity, with plus and minus buttons for the trade.</summary>
        private static GameObject GetGroupLine()
        {
            return Prefab("UiGroupLine", () =>
            {
                GameObject root = UiRoot("UiGroupLine");
                UiGroupLine line = root.AddComponent<UiGroupLine>();
                line.plusMinusContainer = Go("PlusMinus", root);
                ButtonWith("Plus", line.plusMinusContainer, line.OnClickPlusMinus, 1);
                ButtonWith("Minus", line.plusMinusContainer, line.OnClickPlusMinus, -1);
                Wire(line);
                return root;
            });
        }

        /// <summary>A slot of an inventory: the item's image and its lock, authorized, drop and logistics marks.</summary>
        private static GameObject InventoryBlock()
        {
            GameObject root = UiRoot("InventoryBlock");
            root.AddComponent<Image>();
            InventoryBlock block = root.AddComponent<InventoryBlock>();
            block.dropIcon = Go("DropIcon", root);
            block.dropIcon.AddComponent<Image>();
            Wire(block);
            block.logisticIcon.SetActive(false);
            return root;
        }

        /// <summary>
        /// The grid of an inventory's slots, the icons next to it (move all, sort) and its logistics settings, with the
        /// group selector that free craft shows in the editor.
        /// </summary>
        private static GameObject InventoryDisplayer()
        {
            GameObject root = UiRoot("InventoryDisplayer");
            InventoryDisplayer displayer = root.AddComponent<InventoryDisplayer>();
            Go("Grid", root).AddComponent<GridLayoutGroup>();
            displayer.iconsContainer = Go("Icons", root);
            displayer.iconMoveAll = Button("MoveAll", displayer.iconsContainer, displayer.OnMoveAll).gameObject;
            Button("Sort", displayer.iconsContainer, displayer.OnSortInventory);
            displayer.groupSelector = GroupSelector("AddItem", root);
            LogisticSelector logistics = Go("Logistics", root).AddComponent<LogisticSelector>();
            displayer.logisticSelector = logistics;
            displayer.iconLogistics = logistics.gameObject;
            logistics.openIcon = Button("LogisticsOpen", logistics.gameObject, logistics.OnOpenLogisticSelector).gameObject;
            logistics.windowLogistic = Go("LogisticsSettings", logistics.gameObject);
            GameObject settings = logistics.windowLogistic;
            logistics.groupSelectorSupply = GroupSelector("Supply", settings);
            logistics.groupListSupply = GroupList("SupplyGroups", settings);
            logistics.clearSupplyIcon = Button("SupplyClear", settings, logistics.OnClearSupply).gameObject;
            logistics.groupSelectorDemand = GroupSelector("Demand", settings);
            logistics.groupListDemand = GroupList("DemandGroups", settings);
            logistics.clearDemandIcon = Button("DemandClear", settings, logistics.OnClearDemand).gameObject;
            logistics.priority = Text("Priority", settings);
            ButtonWith("PriorityUp", settings, logistics.OnChangePriority, 1);
            ButtonWith("PriorityDown", settings, logistics.OnChangePriority, -1);
            Button("LogisticsClose", settings, logistics.OnCloseLogisticSelector);
            Wire(logistics);
            Wire(displayer);
            settings.SetActive(false);
            logistics.gameObject.SetActive(false);
            return root;
        }

        // ---- Parts ----

        /// <summary>A button whose click calls _action with _argument, as a persistent listener with an argument.</summary>
        public static Button ButtonWith<TArg>(string _name, GameObject _parent, UnityAction<TArg> _action, TArg _argument)
        {
            Button button = Button(_name, _parent, null);
            button.onClick.AddPersistentListener(_action, _argument);
            return button;
        }

        /// <summary>A text, translated from _textId when one is given (LocalizedText), else empty until the code fills it.</summary>
        public static TextMeshProUGUI Text(string _name, GameObject _parent, string _textId = null)
        {
            TextMeshProUGUI text = Go(_name, _parent).AddComponent<TextMeshProUGUI>();
            if (!string.IsNullOrEmpty(_textId))
            {
                text.text = _textId;
                Add<LocalizedText>(text.gameObject).textId = _textId;
            }
            return text;
        }

        public static GridLayoutGroup Grid(string _name, GameObject _parent)
        {
            return Go(_name, _parent).AddComponent<GridLayoutGroup>();
        }

        /// <summary>A grid of group icons (GroupList) with its mask and its "more" mark.</summary>
        public static GroupList GroupList(string _name, GameObject _parent, int _showMoreAt = 0)
        {
            GroupList list = Go(_name, _parent).AddComponent<GroupList>();
            list.grid = Go("Grid", list.gameObject);
            list.grid.AddComponent<RectMask2D>();
            list.imageMore = Go("More", list.gameObject);
            list.imageMore.AddComponent<Image>();
            list.showMoreAt = _showMoreAt;
            Wire(list);
            list.imageMore.SetActive(false);
            return list;
        }

        /// <summary>
        /// A group picker (GroupSelector): the chosen group's icon, a button _name + "Open" that shows the list, and the
        /// list, whose entries are clicked to choose.
        /// </summary>
        public static GroupSelector GroupSelector(string _name, GameObject _parent)
        {
            GroupSelector selector = Go(_name, _parent).AddComponent<GroupSelector>();
            selector.groupDisplayer = Add<GroupDisplayer>(Go(_name + "Selected", selector.gameObject));
            Button(_name + "Open", selector.gameObject, selector.OnOpenList);
            selector.listContainer = Go(_name + "List", selector.gameObject);
            selector.groupList = GroupList(_name + "Groups", selector.listContainer);
            Wire(selector);
            selector.listContainer.SetActive(false);
            return selector;
        }

        /// <summary>A GroupLoadingDisplayer: the icon of the group a machine works on, with its question mark.</summary>
        public static GroupLoadingDisplayer GroupLoading(string _name, GameObject _parent)
        {
            GroupLoadingDisplayer loading = Go(_name, _parent).AddComponent<GroupLoadingDisplayer>();
            loading.groupDisplayerContainer = Go("Group", loading.gameObject);
            RectTransformAutoRotate rotate = loading.groupDisplayerContainer.AddComponent<RectTransformAutoRotate>();
            rotate.speed = 90f;
            rotate.zAxis = 1f;
            loading.interoContainer = Go("QuestionMark", loading.gameObject);
            Wire(loading);
            return loading;
        }
    }
}
