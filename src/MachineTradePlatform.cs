/*
 * Runs a trade rocket cycle driven by the world object's growth value: 0 means the rocket is on
 * site, a launch sets it to 1, and a repeating coroutine adds 1 per tick. At 98 the inventory is
 * sold for tokens and linked groups are bought while tokens last. At 99 the rocket is parked in
 * the sky and starts landing, and landing resets growth to 0, which stops the coroutine.
 * SetWorldObjectForTradePlatform must run before SetInventoryTradePlatform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineTradePlatform : MonoBehaviour
    {
        public GameObject rocket;
        public GameObject landingSpace;
        public float updateGrowthEvery;
        /// <summary>
        /// Height at which the rocket is parked while away, and above which a flying rocket gets
        /// parked.
        /// </summary>
        private float yAxisOfSky = 500;

        private int worldObjectSettings;
        private WorldObject worldObject;
        private Inventory inventory;


        public void SetWorldObjectForTradePlatform(WorldObject _worldObject)
        {
            worldObject = _worldObject;
            // Growth only reaches 100 after landing has started, so on load that state is treated
            // as the rocket already being home.
            if (_worldObject.GetGrowth() >= 100)
            {
                _worldObject.SetGrowth(0);
            }
            if (IsRocketOnSite() == true)
            {
                rocket.GetComponent<MachineRocketLand>().SetToTarget();                
            }
            else
            {
                SetRocketUpThereAndDisableIt();
            }
            TokensHandler.SetIsTradingActivated(true);
        }

        public void SetInventoryTradePlatform(Inventory _inventory)
        {
            // The inventory is looked up from the world object's linked inventory id, so the world
            // object must already be set.
            inventory = InventoriesHandler.GetInventoryById(worldObject.GetLinkedInventoryId()); 
            inventory.inventoryContentModified += OnTradeInventoryModified;
            // In the editor and in trailer builds each growth step takes 0.1 s, so a full cycle
            // takes about 10 s.
            if (Application.isEditor)
            {
                updateGrowthEvery = 0.1f;
            }
            if (GameConfig.IsTrailerBuild == true)
            {
                updateGrowthEvery = 0.1f;
            }
            StartCoroutine(UpdateGrowth(updateGrowthEvery));
        }

        private IEnumerator UpdateGrowth(float timeRepeat)
        {
            while (true)
            {
                float growth = worldObject.GetGrowth();
                // Growth 0 means the rocket is home: the loop stops itself and the inventory is
                // handed back to logistics.
                if (growth == 0)
                {
                    StopAllCoroutines();
                    Managers.GetManager<LogisticManager>().SetInventoryStatusInLogistics(inventory);
                }
                else if (growth == 98)
                {
                    MakeTrade();
                    worldObject.SetGrowth(99);
                }
                else if (growth == 99)
                {
                    SetRocketUpThereAndDisableIt();
                    rocket.SetActive(true);
                    rocket.GetComponent<MachineRocket>().StopRocketing();
                    rocket.GetComponent<MachineRocketLand>().StartLanding(this);
                }
                // Steps growth by one; after 99 it reaches 100 and stays there until
                // RocketHasLanded sets 0.
                if (growth > 0 && growth < 100)
                {
                    worldObject.SetGrowth(growth + 1);
                }
                if (growth > 0)
                {
                    // While a trip is in progress, the inventory is kept out of logistics on every
                    // tick.
                    Managers.GetManager<LogisticManager>().RemoveInventoryFromLogistics(inventory);
                }
                // A launched rocket that climbs above the sky height is parked and hidden until
                // landing.
                if (rocket.activeSelf == true && rocket.transform.position.y > yAxisOfSky)
                {
                    SetRocketUpThereAndDisableIt();
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void SendTradeRocket()
        {
            if (IsRocketOnSite() == false)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_nothing_to_launch_in_space", 2);
                return;
            }
            PlayerMainController playerController = Managers.GetManager<PlayersManager>().GetActivePlayerController();

            if (Vector3.Distance(playerController.gameObject.transform.position, transform.position) < 25)
            {
                playerController.GetPlayerCameraShake().SetShaking(true, 0.06f, 0.0035f);
            }            
            MachineRocket machineRocket = rocket.GetComponent<MachineRocket>() == null ? rocket.AddComponent<MachineRocket>() : rocket.GetComponent<MachineRocket>();
            machineRocket.Ignite(false);
            // Restarting the coroutine makes the ticks count from the launch toward 98.
            worldObject.SetGrowth(1);
            StopAllCoroutines();
            StartCoroutine(UpdateGrowth(updateGrowthEvery));
        }

        public void RocketHasLanded()
        {
            worldObject.SetGrowth(0); 
        }

        private void SetRocketUpThereAndDisableIt()
        {
            rocket.GetComponent<MachineRocket>().StopRocketing();
            rocket.SetActive(false);
            rocket.transform.position = new Vector3(transform.position.x, yAxisOfSky, transform.position.z);
            rocket.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// Sells everything inside for the sum of its trade values, then buys linked groups in list
        /// order until one costs more than the tokens held; later groups are skipped even if
        /// cheaper. With 30 tokens and groups costing 20, 15 and 5, only the first is bought.
        /// </summary>
        private void MakeTrade()
        {
            int valueOfItemsSent = 0;
            List<WorldObject> worldObjectsSent = inventory.GetInsideWorldObjects();
            List<Group> groupsToSell = new List<Group>();
            foreach (WorldObject worldObjectSent in worldObjectsSent)
            {
                valueOfItemsSent += worldObjectSent.GetGroup().GetTradeValue();
                groupsToSell.Add(worldObjectSent.GetGroup());
            }
            inventory.RemoveItems(groupsToSell);
            TokensHandler.GainTokens(valueOfItemsSent);
            List<Group> tradeGroups = worldObject.GetLinkedGroups();
            if (tradeGroups == null)
            {
                return;
            }
            foreach (Group tradeGroup in tradeGroups)
            {
                if (tradeGroup.GetTradeValue() > TokensHandler.GetTokensNumber())
                {
                    break;
                }
                WorldObject newWorldObject = WorldObjectsHandler.CreateNewWorldObject(tradeGroup);
                inventory.AddItem(newWorldObject);
                TokensHandler.LoseTokens(tradeGroup.GetTradeValue());
            }
            // The buy list is cleared after each trade, and the setting becomes 0 when anything is
            // inside, which turns off the send-when-full check in OnTradeInventoryModified.
            worldObject.SetLinkedGroups(null); 
            if (inventory.GetInsideWorldObjects().Count > 0)
            {
                worldObject.SetSetting(0);
            }
        }

        private void OnTradeInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            if (worldObject.GetSetting() == 1 && inventory.IsFull() == true)
            {
                SendTradeRocket();
            }
        }

        public Inventory GetMachineTradeInventory()
        {
            return inventory;
        }

        public List<Group> GetMachineTradeLinkedGroups()
        {
            return worldObject.GetLinkedGroups();
        }
        public void SetMachineTradeLinkedGroups(List<Group> _groupsToBuy)
        {
            worldObject.SetLinkedGroups(_groupsToBuy);
        }
       
        public bool IsRocketOnSite()
        {
            return worldObject.GetGrowth() == 0;
        }

        public float RocketReturnsIn()
        {
            // Remaining ticks until 100, times the tick length; at growth 60 with 6 s ticks this
            // gives 240 s.
            float timeLeft = (100 - worldObject.GetGrowth()) * updateGrowthEvery;
            if (timeLeft < 0)
            {
                return 0;
            }
            return timeLeft;           
        }

        public void DisplayTimeToGetBack()
        {
            // Converts a 100-tick cycle to minutes: with 6 s ticks that is 100 / 10 = 10 minutes.
            int cycles = 100;
            Debug.Log((cycles / (60f / updateGrowthEvery)) + " Minutes to get back");
        }
    }
}
