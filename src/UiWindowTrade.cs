/*
 * Runs the trade platform window. While the rocket is on site, it lists buyable groups with
 * quantity buttons, totals their token cost against the player's tokens and keeps the platform's
 * order list in step. While the rocket is away, it shows a countdown to its return.
 * groupsWithNumber is the working order: CreateGrid seeds it from the platform's linked groups,
 * OnClickButtons changes it, and the count and cost helpers read it. SetTradePlatform supplies the
 * platform used by those steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

namespace SpaceCraft
{

    public class UiWindowTrade : UiWindow
    {
        public GameObject uiRocketOnSite;
        public GameObject uiRocketOffSite;
        public Button buttonLaunch;
        public GameObject uiGroupLineGameObject;
        public TextMeshProUGUI currentTokens;
        public TextMeshProUGUI costTokens;
        public TextMeshProUGUI inventoryValue;
        public TextMeshProUGUI textReturnIn;
        public TextMeshProUGUI currentTokensOffline;
        public GroupList groupListForValuables;
        private bool hasBeenInited;
        MachineTradePlatform machineTradePlatform;
        Dictionary<Group, int> groupsWithNumber;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Trade;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            UpdateCurrentTokens();
            ShowValuableItems();
            base.OnOpen();
        }

        public override void OnClose()
        {
            base.OnClose();
        }

        public void SetTradePlatform(MachineTradePlatform _machineTradePlatform)
        {
            machineTradePlatform = _machineTradePlatform;
            // Stopping coroutines ends the countdown from an earlier platform before a new one may
            // start.
            StopAllCoroutines();
            bool isRocketOnSite = machineTradePlatform.IsRocketOnSite();
            uiRocketOnSite.SetActive(isRocketOnSite);
            uiRocketOffSite.SetActive(!isRocketOnSite);

            if (isRocketOnSite)
            {
                CreateGrid();
            }
            else
            {
                // The countdown text refreshes once per second.
                StartCoroutine(DisplayTimeBeforeComingBack(1));
            }
        }

        private void CreateGrid()
        {
            List<Group> allGroups = GroupsHandler.GetAllGroups();
            GroupInfosDisplayerBlocksSwitches groupDisplayDatasSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupDisplayDatasSwitches.showDescription = true;
            groupDisplayDatasSwitches.showUnits = true;
            groupDisplayDatasSwitches.showMultipliers = true;
            GridLayoutGroup grid = GetComponentInChildren<GridLayoutGroup>();
            GameObjects.DestroyAllChildren(grid.gameObject, false);
            List<Group> currentMachineList = machineTradePlatform.GetMachineTradeLinkedGroups();
            // The order is rebuilt from the platform's flat list by counting duplicates, so [A, A,
            // B] becomes A:2, B:1.
            groupsWithNumber = new Dictionary<Group, int>();
            if (currentMachineList != null)
            {
                foreach (Group group in currentMachineList)
                {
                    if (groupsWithNumber.ContainsKey(group))
                    {
                        groupsWithNumber[group]++;
                    }
                    else
                    {
                        groupsWithNumber[group] = 1; // Set the count of the new group to 1
                    }
                }
            }

            // Sorting by ascending trade value puts the cheapest groups first.
            allGroups = allGroups.OrderBy(o => o.GetTradeValue()).ToList();


            foreach (Group group in allGroups)
            {
                // Groups with the Null trade category are not buyable and get no line.
                if (group.GetTradeCategory() == DataConfig.TradeCategory.Null)
                    continue;

                // A group that unlocks something already globally unlocked is hidden. This cast
                // requires every tradable group to be a GroupItem.
                if (((GroupItem)group).GetUnlocksGroup() != null && ((GroupItem)group).GetUnlocksGroup().GetIsGloballyUnlocked() == true)
                    continue;

                GameObject goUiLine = Instantiate(uiGroupLineGameObject);
                UiGroupLine uiGroupLine = goUiLine.GetComponent<UiGroupLine>();

                // SetButtons dans la boucle foreach
                uiGroupLine.SetValues(group, groupsWithNumber.ContainsKey(group) ? groupsWithNumber[group] : 0, group.GetTradeValue().ToString());
                // Buttons report back to OnClickButtons with the line, its group and the change.
                uiGroupLine.SetButtons(OnClickButtons);
                goUiLine.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(group, groupDisplayDatasSwitches);
                goUiLine.AddComponent<EventFixScrollRect>();

                // The line is parented only after setup and its scale is reset to one, so it sits
                // in the grid at normal size.
                goUiLine.transform.SetParent(grid.transform);
                goUiLine.GetComponent<RectTransform>().localScale = Vector3.one;

                goUiLine.SetActive(true);
                // Only the first line created after a window opens takes gamepad selection,
                // because SelectForController ignores later calls.
                Managers.GetManager<WindowsGamepadHandler>().SelectForController(goUiLine);
            }
            // The scroll position is set only on the first build, so later rebuilds leave it where
            // the player scrolled.
            if (!hasBeenInited)
            {
                GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(500f, 500f);
                hasBeenInited = true;
            }
                UpdateTokenUi();
        }

        private void OnClickButtons(UiGroupLine _uiGroupLine, Group _group, int _changeOfValue)
        {

            // An increase is refused once the queued items reach the platform inventory size. With
            // size 10 and 10 items queued, a plus does nothing.
            if (_changeOfValue >= 1)
            {
                if (GetNumberOfItemsToBuy() >= machineTradePlatform.GetMachineTradeInventory().GetSize())
                    return;
            }
            if (groupsWithNumber.ContainsKey(_group))
            {
                // A decrease that would go below zero is ignored.
                if (groupsWithNumber[_group] + _changeOfValue >= 0)
                {
                    groupsWithNumber[_group] = groupsWithNumber[_group] + _changeOfValue;
                }
            }
            else
            {
                // La clé n'existe pas encore dans le dictionnaire, ajoutez la somme comme valeur initiale
                if (_changeOfValue == 1)
                {
                    // A group not yet in the order is added only by a change of exactly one.
                    groupsWithNumber[_group] = 1;
                }
            }


            // The counts are flattened back into the list form the platform stores, so A:2, B:1
            // becomes [A, A, B] in dictionary order.
            List<Group> groupsToBuy = new List<Group>();
            foreach (KeyValuePair<Group, int> kvp in groupsWithNumber)
            {
                for (int i = 0; i < kvp.Value; i++)
                {
                    groupsToBuy.Add(kvp.Key);
                }
            }

            machineTradePlatform.SetMachineTradeLinkedGroups(groupsToBuy);
            // A group that was never added reaches this line with no key and shows zero.
            _uiGroupLine.UpdateQuantity(groupsWithNumber.ContainsKey(_group) ? groupsWithNumber[_group] : 0);
            UpdateTokenUi();

        }

        int GetNumberOfItemsToBuy()
        {
            int itemsCount = 0;

            foreach (KeyValuePair<Group, int> kvp in groupsWithNumber)
            {
                itemsCount += kvp.Value;
            }

            return itemsCount;
        }

        int GetCostOfItemsToBuy()
        {
            int totalCost = 0;

            foreach (KeyValuePair<Group, int> kvp in groupsWithNumber)
            {
                totalCost += kvp.Key.GetTradeValue() * kvp.Value;
            }

            return totalCost;
        }

        private void UpdateTokenUi()
        {
            UpdateCurrentTokens();
            var total = GetCostOfItemsToBuy();
            costTokens.text = total.ToString();
            // The cost turns red when it exceeds the tokens held, and the launch button is enabled
            // only when the cost is within them.
            if (total > TokensHandler.GetTokensNumber())

            {
                costTokens.color = Color.red;
            }
            else
            {
                costTokens.color = Color.white;
            }


            UpdateButtonStatus(total <= TokensHandler.GetTokensNumber());
            int sum = 0;
            // inventoryValue sums the trade value of every item already in the platform's
            // inventory.
            foreach(WorldObject worldObject in machineTradePlatform.GetMachineTradeInventory().GetInsideWorldObjects())
            {
                sum += worldObject.GetGroup().GetTradeValue();
            }
            inventoryValue.text = sum.ToString();

        }

        private void ShowValuableItems()
        {
            var allGroups = GroupsHandler.GetAllGroups();
            groupListForValuables.ClearGrid();

            foreach (var item in allGroups)
            {
                // Valuable items are unlocked groups with a positive trade value whose trade
                // category is Null, which makes them not buyable in the grid.
                if (item.GetUnlockingInfos().GetIsUnlocked() && item.GetTradeValue() > 0 && item.GetTradeCategory() == DataConfig.TradeCategory.Null)
                {
                    groupListForValuables.AddGroup(item, null);
                }
            }
        }

        private void UpdateCurrentTokens()
        {
            currentTokens.text = TokensHandler.GetTokensNumber().ToString();
            // Both token labels get the same number, one for each rocket-state panel.
            currentTokensOffline.text = TokensHandler.GetTokensNumber().ToString();
        }

        void UpdateButtonStatus(bool _canClick)
        {
            buttonLaunch.interactable = _canClick;
            buttonLaunch.GetComponentInChildren<TextMeshProUGUI>().color = _canClick ? Color.white : Color.grey;
        }

        IEnumerator DisplayTimeBeforeComingBack(float timeRepeat)
        {
            // The loop has no exit. It ends only when coroutines are stopped or the window object
            // is disabled.
            while (true)
            {
                // Remaining seconds are rounded to a whole number before display.
                textReturnIn.text = Mathf.Round(machineTradePlatform.RocketReturnsIn()) + " sec";
                yield return new WaitForSeconds(timeRepeat); // Attendez pendant l'intervalle de temps spécifié

            }
        }

        public void OnClickSendTradeRocket()
        {
            machineTradePlatform.SendTradeRocket();
            CloseAll();
        }
    }
}
