/*
 * Runs a genetics-style crafting station window: it matches the items in the right-hand inventory
 * against unlocked recipes for this station, then starts and follows a timed process stored on the
 * machine's world object. SetGeneticsData must be called first. It subscribes to inventory
 * changes, stores the machine and station kind, and starts a refresh loop that redraws the window
 * from the object's growth value. Analyse picks a matching recipe and waits analyzeTime in
 * WaitLoading. ShowAnalyzeResult then either starts the process or shows the no-match panel.
 * StartCraftProcess and CancelCraftProcess write growth and linked groups on the world object, so
 * the window can be rebuilt from it on reopen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TMPro;

namespace SpaceCraft
{
    public class UiWindowGenetics : UiWindowContainer
    {
        public GameObject dnaLoading;
        public GameObject sequencingAnimationContainer;
        public GameObject buttonAnalyze;
        public GameObject buttonCraft;
        public GameObject buttonCancelCraft;
        public GameObject resultNoMatch;
        public TextMeshProUGUI textGrowth;
        public GroupData groupLarvae;
        public GroupData groupEgg;
        public GroupData groupAmphibiansEgg;

        /// <summary>
        /// Seconds WaitLoading waits between Analyse and showing its result.
        /// </summary>
        private float analyzeTime = 1f;

        /// <summary>
        /// Seconds between two redraws by UpdateAllUi while a process is running.
        /// </summary>
        private float updateAllUiEvery = 1f;

        private DataConfig.CraftableIn craftableIdentifier;
        private Group matchingGroup;

        private WorldObject worldObject;

        /// <summary>
        /// Single refresh enumerator created in SetGeneticsData; StartCraftProcess restarts this
        /// same instance and the idle branch stops it, so SetGeneticsData must run before either.
        /// </summary>
        private IEnumerator updateUiCoroutine;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Genetics;
            return uiIdentifier;
        }

        public override void SetGeneticsData(WorldObject _worldObject, DataConfig.CraftableIn _craftableIdentifier)
        {
            // Removing before adding keeps exactly one subscription when the window is set up
            // again, so one inventory change calls OnInventoryModified only once.
            inventoryRight.inventoryContentModified -= OnInventoryModified;
            inventoryRight.inventoryContentModified += OnInventoryModified;

            worldObject = _worldObject;
            craftableIdentifier = _craftableIdentifier;

            CleanStateDisplay();

            updateUiCoroutine = UpdateAllUi(updateAllUiEvery);
            StartCoroutine(updateUiCoroutine);
        }

        private IEnumerator UpdateAllUi(float timeRepeat)
        {
            while (true)
            {
                SetDisplayDependingOnGrowth();

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void SetDisplayDependingOnGrowth()
        {
            // Every redraw starts from all panels hidden, then shows only the ones matching the
            // current growth.
            CleanStateDisplay();

            if (worldObject.GetGrowth() >= 100)
            {
                // According to new needs that was decided in a meeting, users can cancel the process even if it is complete and they will get their money back, nothing lost
                // Cancel process

                CancelCraftProcess();
            }
            else if (worldObject.GetGrowth() > 0)
            {
                buttonCancelCraft.SetActive(true);

                LockInventory();
                ShowSequencingAnimation();

                // StartCraftProcess stores the target as first linked group, so a running process
                // is recovered from the world object, not from this window's memory.
                matchingGroup = worldObject.GetLinkedGroups()[0];
                SetLoadingGroup(true);
            }
            else
            {
                buttonAnalyze.SetActive(true);

                // With growth 0 there is nothing to follow, so the loop stops until
                // StartCraftProcess restarts it.
                StopCoroutine(updateUiCoroutine);
            }

            // Growth 0 gives empty text; otherwise the value is rounded, so 37.6 shows "38%".
            textGrowth.text = worldObject.GetGrowth() == 0 ? "" : Mathf.Round(worldObject.GetGrowth()).ToString() + "%";

            // Also try & center, normally loader is here
            if (groupLoadingDisplayer.GetGroupDisplayer() != null)
            {
                // Growth is scaled to a 0..1 fill; 50 gives 0.5.
                groupLoadingDisplayer.GetGroupDisplayer().SetFillLevel(worldObject.GetGrowth() / 100);
            }
        }

        public void Analyse()
        {
            CleanStateDisplay();

            dnaLoading.SetActive(true);

            // One entry per item, so two items of the same group appear twice.
            List<Group> inventoryGroups = new List<Group>();
            foreach (WorldObject worldObjectInside in inventoryRight.GetInsideWorldObjects())
            {
                inventoryGroups.Add(worldObjectInside.GetGroup());
            }

            matchingGroup = null;
            List<GroupItem> matchingGroups = new List<GroupItem>();
            // Only candidates that can be made in this station kind and are unlocked are compared.
            foreach (GroupItem gItem in GroupsHandler.GetGroupsItem())
            {
                // If item cannot be crafted in given station, no need to lose time with other computations
                if (!gItem.CanBeCraftedIn(craftableIdentifier))
                {
                    continue;
                }

                // Locked items are not matched
                if (!gItem.GetUnlockingInfos().GetIsUnlocked())
                {
                    continue;
                }

                // Compare found group with current components, to see if it is the good one
                List<Group> groupsInRecipe = gItem.GetRecipe().GetIngredientsGroupInRecipe();
                // A recipe matches when its ingredient count equals the item count and none of its
                // groups is missing from the inventory.
                if (groupsInRecipe.Count == inventoryGroups.Count && !groupsInRecipe.Except(inventoryGroups).Any())
                {
                    matchingGroups.Add(gItem);
                }
            }

            // Only one recipe matched, great
            if (matchingGroups.Count == 1)
            {
                matchingGroup = matchingGroups[0];
            }
            else if (matchingGroups.Count > 1)
            {
                // Several recipes matched, so one is drawn at random, weighted by spawn chance.
                // Each rejected draw is removed from the pool, and the pool is refilled when it
                // empties. After 200 rejected draws matchingGroup stays null.
                int howMany = 200; // Nice number, no limit in fact
                List<GroupItem> currentStack = new List<GroupItem>(matchingGroups);
                // We need to select only ones that can theorically be spawned (example, eggGold is rare and they want it to be "rare")
                for (int i = 0; i < howMany; i++)
                {
                    if (currentStack.Count == 0)
                    {
                        currentStack = new List<GroupItem>(matchingGroups);
                    }

                    int randomListElement = UnityEngine.Random.Range(0, currentStack.Count);
                    GroupItem selectedGroup = currentStack[randomListElement];

                    // Get random from matching recipes according to chance to spawn
                    if (selectedGroup.GetChanceToSpawn() == 0 || selectedGroup.GetChanceToSpawn() >= Random.Range(0, 100))
                    {
                        // Chance 0 is accepted at once. Otherwise the roll is an integer from 0 to
                        // 99 and the candidate wins when its chance reaches it, so chance 10 wins
                        // 11 rolls in 100 and chance 100 always wins.
                        matchingGroup = selectedGroup;
                        break;
                    }

                    // Remove the one selected, we will take another in the remaining list
                    currentStack.RemoveAt(currentStack.IndexOf(selectedGroup));
                }
            }

            // The result is shown only after the delay, with matchingGroup already decided.
            StartCoroutine(WaitLoading());
        }

        private IEnumerator WaitLoading()
        {
            while (true)
            {
                yield return new WaitForSeconds(analyzeTime);

                // This stops every coroutine on this component, the growth refresh included, so no
                // redraw hides the result; StartCraftProcess starts the refresh again.
                StopAllCoroutines();
                
                ShowAnalyzeResult();
            }
        }

        private void ShowAnalyzeResult()
        {
            CleanStateDisplay();

            if (matchingGroup != null)
            {
                // The match is first shown without rotation; later redraws during the process show
                // it rotating.
                SetLoadingGroup(false);
                
                StartCraftProcess();
                
                // Gives gamepad focus to the cancel button, the only action once a process runs.
                Managers.GetManager<WindowsGamepadHandler>().SelectForController(buttonCancelCraft, true);
            }
            else
            {
                resultNoMatch.SetActive(true);
            }
        }

        public void StartCraftProcess()
        {
            // Growth 1 is enough for the redraw to take the running branch, which then reads the
            // linked group set next.
            worldObject.SetGrowth(1);
            worldObject.SetLinkedGroups(new List<Group>() { matchingGroup });
            LockInventory();

            StartCoroutine(updateUiCoroutine);
        }

        public void CancelCraftProcess()
        {
            worldObject.SetGrowth(0);
            worldObject.SetLinkedGroups(null);

            // Let player remove & put back everything
            foreach (WorldObject inInventory in inventoryRight.GetInsideWorldObjects())
            {
                // Lock time 0 lets the player take items out and put them back again.
                inInventory.SetLockInInventoryTime(0);
            }
            inventoryRight.RefreshDisplayerContent();

            CleanStateDisplay();
            // After a cancel the same ingredients can be analysed again right away.
            buttonAnalyze.SetActive(true);
        }

        private void ShowSequencingAnimation()
        {
            sequencingAnimationContainer.SetActive(true);
        }

        private void LockInventory()
        {
            // Lock current inventory for not being modifiable
            foreach (WorldObject inInventory in inventoryRight.GetInsideWorldObjects())
            {
                // Every item gets a lock time just after now, so the inventory display treats it
                // as locked.
                inInventory.SetLockInInventoryTime(Time.time + 0.01f); // Whatever
            }

            // Invoke finds the method by its name string, so renaming RefreshInventory breaks this
            // call without a compile error.
            Invoke("RefreshInventory", 0.1f); // Refresh inventory after processing all lock & time management, the object is no more visible
        }

        private void RefreshInventory()
        {
            inventoryRight.RefreshDisplayerContent();
        }

        private void CleanStateDisplay()
        {
            buttonAnalyze.SetActive(false);
            buttonCraft.SetActive(false);
            buttonCancelCraft.SetActive(false);
            dnaLoading.SetActive(false);
            resultNoMatch.SetActive(false);
            // The loading displayer is hidden too; SetLoadingGroup shows it again when a group is
            // set.
            groupLoadingDisplayer.gameObject.SetActive(false);
            sequencingAnimationContainer.SetActive(false);
        }

        private void SetLoadingGroup(bool _rotate)
        {
            // The genetics and oven stations show the matched group itself and give no matter
            // back.
            if (craftableIdentifier == DataConfig.CraftableIn.CraftGeneticT1)
            {
                groupLoadingDisplayer.SetDisplayLoadingGroup(matchingGroup, _rotate, giveMatterBack: false);
            }
            else if (craftableIdentifier == DataConfig.CraftableIn.CraftOvenT1)
            {
                groupLoadingDisplayer.SetDisplayLoadingGroup(matchingGroup, _rotate, giveMatterBack: false);
            }
            else if (craftableIdentifier == DataConfig.CraftableIn.CraftIncubatorT1)
            {
                // The cast holds because Analyse takes candidates only from GetGroupsItem.
                GroupItem matchingItem = (GroupItem)matchingGroup;
                // The incubator shows a generic egg or larvae group chosen by the item's
                // subcategory. Fish eggs show groupEgg, amphibian eggs show groupAmphibiansEgg,
                // and anything else shows groupLarvae, each with matter given back.
                if (matchingItem.GetItemSubCategory() == DataConfig.ItemSubCategory.EggFish)
                {
                    groupLoadingDisplayer.SetDisplayLoadingGroup(GroupsHandler.GetGroupViaId(groupEgg.id), _rotate, giveMatterBack: true);
                }
                else if (matchingItem.GetItemSubCategory() == DataConfig.ItemSubCategory.EggAmphibian)
                {
                    groupLoadingDisplayer.SetDisplayLoadingGroup(GroupsHandler.GetGroupViaId(groupAmphibiansEgg.id), _rotate, giveMatterBack: true);
                }
                else
                {
                    groupLoadingDisplayer.SetDisplayLoadingGroup(GroupsHandler.GetGroupViaId(groupLarvae.id), _rotate, giveMatterBack: true);
                }
            }
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // Any add or removal makes the last analysis outdated, so the window goes back to
            // offering Analyse.
            CleanStateDisplay();
            buttonAnalyze.SetActive(true);
        }
    }
}
