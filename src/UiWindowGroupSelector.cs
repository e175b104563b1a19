/*
 * Lets the player choose which group a machine's world object is linked to. It supports two modes:
 * an auto-crafter mode with a filtered list of craftable items plus a refreshed list of groups in
 * range, and an ore-extractor mode with a caller-supplied list. SetGroupSelectorWorldObject must
 * run before either OnOpen mode, because both rely on worldObject. Each choice is written as the
 * object's first linked group and shown on the machine's screen. While an auto crafter is set, a
 * fill image follows its loader status every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowGroupSelector : UiWindowContainer
    {
        public GroupSelector groupSelector;
        public GameObject textAutoCrafterContainer;
        public GameObject textOreExtractorContainer;
        public GroupList groupListOreExtractor; // Just to get list in range
        public Image loadingAutoCrafterImage;

        private WorldObject worldObject;
        private MachineAutoCrafter autoCrafter;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.GroupSelector;
            return uiIdentifier;
        }

        private void Start()
        {
            // Start subscribes once for the component's lifetime, unlike the per-open setup in
            // OnOpenAutoCrafter and OnOpenOreExtractor.
            groupSelector.groupSelectedEvent += OnGroupSelected;

            loadingAutoCrafterImage.gameObject.SetActive(false);

            // Runs every 1.5 seconds for the whole lifetime; UpdateListInRange exits early
            // whenever no auto crafter is set.
            StartCoroutine(UpdateListInRangeCoroutine(1.5f));
        }

        private void Update()
        {
            UpdateAutoCrafterLoading();
        }

        public void SetGroupSelectorWorldObject(WorldObject _worldObject)
        {
            worldObject = _worldObject;

            // The linked list may be null, empty or start with null; each of these counts as no
            // selection and hides the loading image.
            if (worldObject.GetLinkedGroups() != null && worldObject.GetLinkedGroups().Count > 0 && worldObject.GetLinkedGroups()[0] != null)
            {
                groupSelector.SetCurrentGroupSelected(worldObject.GetLinkedGroups()[0]);
                loadingAutoCrafterImage.gameObject.SetActive(true);
            }
            else
            {
                groupSelector.SetCurrentGroupSelected(null);
                loadingAutoCrafterImage.gameObject.SetActive(false);
            }
        }

        public override void OnOpen()
        {
            // The selector is emptied on each open, so the mode-specific methods rebuild the list
            // from scratch.
            groupSelector.ResetGroups();
            ResetTextContainers();

            base.OnOpen();
        }

        public override void OnClose()
        {
            groupSelector.CloseList();

            base.OnClose();
        }

        public void OnOpenAutoCrafter()
        {
            // The ore-extractor path clears this field, which is how the in-range refresh and
            // loading fill tell the two modes apart.
            autoCrafter = worldObject.GetGameObject().GetComponent<MachineAutoCrafter>();

            textAutoCrafterContainer.SetActive(true);

            List<GroupItem> allGroups = GroupsHandler.GetGroupsItem();

            bool everythingUnlocked = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked();

            // The empty choice always comes first, so the player can unlink the machine.
            groupSelector.AddGroup(); // Empty choice
            foreach (GroupItem group in allGroups)
            {
                // Only list unlocked groups, to avoid discover big amount of technologies with Ore extractors
                if (!group.GetUnlockingInfos().GetIsUnlocked() && !everythingUnlocked && !group.GetIsGloballyUnlocked())
                {
                    continue;
                }

                // Do not list that can not be crafted anyway
                if (group.GetHideInCrafter() && !everythingUnlocked)
                {
                    continue;
                }

                // Display only craftable things and it cannot be temporary. Sorry for that. Need check since we have subobjects with some autocrafters selections.
                if (group.GetRecipe().GetIngredientsGroupInRecipe().Count == 0)
                {
                    continue;
                }

                // Equipment are not craftable in these, sorry
                if(group.GetItemCategory() == DataConfig.ItemCategory.Equipment)
                {
                    continue;
                }

                // Only if craftable in list
                if (!group.CanBeCraftedIn(DataConfig.CraftableIn.CraftStationT1) && !group.CanBeCraftedIn(DataConfig.CraftableIn.CraftStationT2)
                    && !group.CanBeCraftedIn(DataConfig.CraftableIn.CraftStationT3) && !group.CanBeCraftedIn(DataConfig.CraftableIn.CraftDroneT1)
                    && !group.CanBeCraftedIn(DataConfig.CraftableIn.CraftBioLab))
                {
                    continue;
                }

                groupSelector.AddGroup(group);
            }

            UpdateListInRange();
        }

        private IEnumerator UpdateListInRangeCoroutine(float timeRepeat)
        {
            while (true)
            {
                UpdateListInRange();

                // Not required to be always updated
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void UpdateListInRange()
        {
            if (autoCrafter == null)
            {
                return; // Edge case when close, we call UpdateListInRange on coroutine, we don't know why but as OnClose is triggered after, no need more details on this, avoid exception
            }

            // The grid is cleared and fully rebuilt on every refresh, not updated item by item.
            groupListOreExtractor.ClearGrid();
            groupListOreExtractor.AddGroups(autoCrafter.GetGroupsInRangeForListing());
        }

        private void UpdateScreenGroup()
        {
            // The machine object may no longer exist in the scene; then there is no screen to
            // update.
            if (worldObject.GetGameObject() == null)
            {
                return;
            }

            ScreenShowLinkedGroup screenShowLinkedGroup = worldObject.GetGameObject().GetComponentInChildren<ScreenShowLinkedGroup>();
            if(screenShowLinkedGroup != null)
            {
                // Adapt screen
                screenShowLinkedGroup.SetGroupSelectedImage(worldObject);
            }
        }

        private void UpdateAutoCrafterLoading()
        {
            if (autoCrafter == null)
            {
                return;
            }

            // The image follows the crafter's loader status directly each frame.
            loadingAutoCrafterImage.fillAmount = autoCrafter.GetLoaderStatus();
        }

        public void OnOpenOreExtractor(List<GroupData> _groupsData)
        {
            // Setting null switches off the in-range list and the loading fill for ore extractors.
            autoCrafter = null;

            textOreExtractorContainer.SetActive(true);

            groupSelector.AddGroup(); // Empty choice

            foreach (GroupData groupData in _groupsData)
            {
                // Each entry is looked up by its data id, so the selector holds the runtime
                // groups, not the data assets.
                groupSelector.AddGroup(GroupsHandler.GetGroupViaId(groupData.id));
            }
        }

        private void OnGroupSelected(Group _group)
        {
            // First put what selected in list, separated from fill ore, serialization deletes them
            if (_group != null)
            {
                worldObject.SetLinkedGroups(new List<Group>() { _group });
            }
            else
            {
                // An empty list rather than null marks no selection, which
                // SetGroupSelectorWorldObject treats the same way.
                worldObject.SetLinkedGroups(new List<Group>() { });
            }

            UpdateScreenGroup();

            // The loading image is shown only while something is selected.
            loadingAutoCrafterImage.gameObject.SetActive(_group != null);
        }

        private void ResetTextContainers()
        {
            textAutoCrafterContainer.SetActive(false);
            textOreExtractorContainer.SetActive(false);
        }
    }
}
