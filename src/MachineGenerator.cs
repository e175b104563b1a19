/*
 * Fills its inventory with generated items on a timer while powered. SetGeneratorInventory is the
 * entry point: it binds the inventory and world object and starts the generation loop. Once the
 * planet is loaded, it also casts a ray down and adds the groups of allowed ore veins beneath it
 * to the pool. Each tick picks one group at random, from that pool plus terraform-stage extras
 * once the stage is reached, or from the world object's linked groups when that option is set.
 * Speed boosts restart the loop with a shorter interval.
 */
using System.Collections.Generic;

using UnityEngine;

using Random = UnityEngine.Random;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    [RequireComponent(typeof(InventoryAssociated))]
    public class MachineGenerator : MonoBehaviour 
    {
        public int spawnEveryXSec;
        public List<GroupData> groupDatas;
        [Tooltip("Each miningRays will add a groups found in the pool of groupDatas")]
        public int miningRays;
        public List<DataConfig.OreVeinIdentifer> oreAllowedToMine;
        [Tooltip("If checked, groupDatas will be set to linked groups")]
        public bool setGroupsDataViaLinkedGroup;
        [Tooltip("Generate other resources after a certain terraStage is reached")]
        public TerraformStage terraStage;
        public List<GroupData> groupDatasTerraStage;

        Inventory inventory;
        WorldObject worldObject;
        bool hasEnergy;
        WorldUnitsHandler worldUnitsHandler;
        float speedMultiplier = 1f;

        public void SetGeneratorInventory(Inventory _inventory)
        {
            inventory = _inventory;
            worldObject = GetComponent<WorldObjectAssociated>().GetWorldObject();

            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();

            // In the editor and in trailer builds, the interval is forced to 1 second.
            if (Application.isEditor)
            {
                spawnEveryXSec = 1;
            }
            if (GameConfig.IsTrailerBuild)
            {
                spawnEveryXSec = 1;
            }

            StartCoroutine(TryToGenerate(spawnEveryXSec));

            //Init MiningRay if any
            PlanetLoader planetLoader = Managers.GetManager<PlanetLoader>();
            // If the planet is not loaded yet, mining-ray setup waits for the planetIsLoaded
            // event; otherwise it runs now.
            if (!planetLoader.GetIsLoaded())
            {
                planetLoader.planetIsLoaded += OnPlanetLoaded;
            }
            else
            {
                SetMiningRayGeneration();
            }

            WorldObjectAssociated worldObjectAssociated = GetComponent<WorldObjectAssociated>();
            ScreenShowLinkedGroup screenShowLinkedGroup = GetComponentInChildren<ScreenShowLinkedGroup>();
            if (screenShowLinkedGroup != null)
            {
                screenShowLinkedGroup.SetGroupSelectedImage(worldObjectAssociated.GetWorldObject());
            }

        }

        /// <summary>
        /// Disabling the component does not stop its running coroutine, so the loop itself checks
        /// hasEnergy.
        /// </summary>
        public void SetHasEnergy(bool _hasEnergy)
        {
            hasEnergy = _hasEnergy;
            enabled = hasEnergy;
        }

        System.Collections.IEnumerator TryToGenerate(float timeRepeat)
        {
            while (true)
            {
                // Waits before the first attempt, so nothing is made during the first interval.
                yield return new WaitForSeconds(timeRepeat);
                if (hasEnergy)
                {
                    if (!inventory.IsFull())
                    {
                        GenerateAnObject();
                    }
                }
            }
        }

        /// <summary>
        /// Random.Range with ints excludes its upper bound, so every entry is equally likely. With
        /// two base groups and one terra-stage group, each has a 1 in 3 chance. Repeated entries
        /// weigh a group more.
        /// </summary>
        void GenerateAnObject()
        {
            Group _groupToGenerate = null;
            if (groupDatas.Count > 0)
            {
                List<GroupData> allGroupData = new List<GroupData>(groupDatas);
                if (groupDatasTerraStage.Count>0 && worldUnitsHandler.IsWorldValuesAreBetweenStages(terraStage, null))
                {
                    allGroupData.AddRange(groupDatasTerraStage);
                }
                _groupToGenerate = GroupsHandler.GetGroupViaId(allGroupData[Random.Range(0, allGroupData.Count)].id);
            }
            // When set, the linked groups replace the pool result entirely, and with no links
            // nothing is generated.
            if (setGroupsDataViaLinkedGroup)
            {
                if (worldObject.GetLinkedGroups() != null && worldObject.GetLinkedGroups().Count > 0)
                {
                    _groupToGenerate = worldObject.GetLinkedGroups()[Random.Range(0, worldObject.GetLinkedGroups().Count)];
                }
                else
                {
                    _groupToGenerate = null;
                }
            }

            if (_groupToGenerate != null)
            {
                WorldObject newWorldObjectInInventory = WorldObjectsHandler.CreateNewWorldObject(_groupToGenerate, 0, null);
                inventory.AddItem(newWorldObjectInInventory);
            }
        }

        /// <summary>
        /// Restarts every coroutine on this component with the new interval.
        /// </summary>
        public void AddToGenerationSpeedMultiplier(float _speedMultiplierToAdd)
        {
            speedMultiplier += _speedMultiplierToAdd;
            StopAllCoroutines();
            StartCoroutine(TryToGenerate(GetGenerationSpeed()));
        }

        /// <summary>
        /// Interval in whole seconds: 10 s at a multiplier of 1.5 gives 6.67, rounded to 7.
        /// </summary>
        public float GetGenerationSpeed()
        {
            return Mathf.Round(spawnEveryXSec / speedMultiplier);
        }

        void OnPlanetLoaded()
        {
            SetMiningRayGeneration();
        }

        void SetMiningRayGeneration()
        {
            if (miningRays <= 0)
            {
                return;
            }

            // Starts 25 units above the machine and casts straight down for 1000 units, collecting
            // every hit, not just the first.
            Vector3 positionMiningRay = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 25, gameObject.transform.position.z);
            Ray ray = new Ray(positionMiningRay, Vector3.up * -1);
            float range = 1000f;

            RaycastHit[] raycastHits = Physics.RaycastAll(ray, range);
            List<RaycastHit> raycastHitList = new List<RaycastHit>(raycastHits);

            foreach (RaycastHit raycastHit in raycastHitList)
            {
                MachineGenerationGroupVein machineGenerationGroupVein = raycastHit.collider.gameObject.GetComponent<MachineGenerationGroupVein>();
                if (machineGenerationGroupVein != null)
                {
                    if (oreAllowedToMine.Contains(machineGenerationGroupVein.GetOreVeinIdentifer()))
                    {
                        // Each group is added miningRays times, so with 3 rays a vein with two
                        // groups adds six entries, three of each, to the random pool. The selector
                        // list gets the same repeats.
                        foreach (GroupData groupData in machineGenerationGroupVein.GetGroups())
                        {
                            //for each rayCast we add a group that could be generated
                            for (int i = 0; i < miningRays; i++)
                            {
                                groupDatas.Add(groupData);

                                //we put also the group in the list of generationgroups
                                if (gameObject.GetComponent<ActionGroupSelector>() != null)
                                {
                                    gameObject.GetComponent<ActionGroupSelector>().AddGroupToList(groupData);
                                }
                            }
                        }
                    }
                }
            }

            // A loading group is set only if none is set yet.
            if (gameObject.GetComponentInChildren<ActionOpenable>() != null)
            { 
                if (gameObject.GetComponentInChildren<ActionOpenable>().GetGroupLoading() == null && groupDatas.Count > 0)
                { 
                    // Reads the last group, so an empty pool sets nothing.
                    gameObject.GetComponentInChildren<ActionOpenable>().SetGroupLoading(groupDatas[groupDatas.Count - 1]);

                }
            }
        }
    }
}
