/*
 * Holds ten tier lists of groups that are unlocked through blueprints, and lists the groups that
 * depend on world unit values. GetUnlockableGroup walks the tiers from 1 to 10 and returns a
 * random still-locked group from the first tier where its random draws find one. The under-unit
 * and over-unit queries share one filter that returns the groups tied to a unit, either already
 * reached or still pending, sorted by unlocking value. That filter relies on a per-unit cache of
 * unlocking values, built from the group list it refreshes just before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SpaceCraft
{
    public class UnlockingHandler : MonoBehaviour
    {
        // inspector refs
        public AudioSource audioOnDecode;
        /// <summary>
        /// A group in any of these lists makes GetHasToBeUnlockedViaBlueplrint return true; the
        /// tier order sets which list GetUnlockableGroup draws from first.
        /// </summary>
        public List<GroupData> tier1GroupToUnlock;
        public List<GroupData> tier2GroupToUnlock;
        public List<GroupData> tier3GroupToUnlock;
        public List<GroupData> tier4GroupToUnlock;
        public List<GroupData> tier5GroupToUnlock;
        public List<GroupData> tier6GroupToUnlock;
        public List<GroupData> tier7GroupToUnlock;
        public List<GroupData> tier8GroupToUnlock;
        public List<GroupData> tier9GroupToUnlock;
        public List<GroupData> tier10GroupToUnlock;

        // datas
        // datas
        private List<Group> allGroups;

        // computation
        private Dictionary<DataConfig.WorldUnitType, List<float>> orderedUnlockablesValuesByUnits = new Dictionary<DataConfig.WorldUnitType, List<float>>();

        /// <summary>
        /// A tier is tried only when every earlier tier returned null, so a tier 2 group is offered
        /// only when tier 1 yields nothing; if all ten fail, null is returned.
        /// </summary>
        public Group GetUnlockableGroup()
        {
            // retrive the unlocked groups
            GroupsHandler.GetUnlockedGroups();

            // get a random tier1 group if any, else another group 
            Group unlockableGroup = GetUnlockableGroup(tier1GroupToUnlock);
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier2GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier3GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier4GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier5GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier6GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier7GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier8GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier9GroupToUnlock); }
            if (unlockableGroup == null) { unlockableGroup = GetUnlockableGroup(tier10GroupToUnlock); }


            return unlockableGroup;
        }

        /// <summary>
        /// Draws random entries up to 500 times and returns the first one not globally unlocked;
        /// the same entry or a null can be drawn repeatedly. With one locked group in a list of
        /// 100, all 500 draws miss it with probability 0.99^500, about 0.7 percent, and the tier
        /// then counts as empty.
        /// </summary>
        private Group GetUnlockableGroup(List<GroupData> _referenceList)
        {
            // check if any unlockable group in the referenceList

            // only 500 attemps to legitimate the result (avoid infinite loop if group inexistant)
            for (int i = 0; i < 500; i++)
            {
                // An empty list returns null on the first pass instead of spending 500 draws.
                if (_referenceList.Count < 1 ) { return null; } // not interesting to iterate if no group in the list
                // The int overload of Random.Range excludes its upper bound, so the index stays
                // between 0 and Count minus 1.
                GroupData randomGroupData = _referenceList[UnityEngine.Random.Range(0, _referenceList.Count)];
                if (randomGroupData == null) { continue; } // no Group data, back to the loop
                Group possibleGroup = GroupsHandler.GetGroupViaId(randomGroupData.id);
                if (!GroupsHandler.IsGloballyUnlocked(possibleGroup))
                {
                    return possibleGroup;
                }
            }
            return null;
        }

        public void PlayAudioOnDecode()
        {
            audioOnDecode.Play();
        }

        public List<Group> GetUnlockableGroupsUnderUnit(DataConfig.WorldUnitType _unitType)
        {
            // Passing false lists the groups the unit has already reached; the default true in the
            // other call lists those still locked.
            return GetUnitUnlockablesGroupSegment(_unitType, false);
        }

        public List<Group> GetUnlockableGroupsOverUnit(DataConfig.WorldUnitType _unitType)
        {
            return GetUnitUnlockablesGroupSegment(_unitType);
        }

        private List<Group> GetUnitUnlockablesGroupSegment(DataConfig.WorldUnitType _unitType, bool _groupsOverUnitValue=true)
        {
            // get the upcoming unlockable group for this unit
            // take all groups under all stages
            allGroups = GroupsHandler.GetAllGroups();
            // allGroups must be filled before this call, since GetAllUnlockingValuesForUnit reads
            // it on a cache miss; a unit that no group refers to gives an empty list.
            if (GetAllUnlockingValuesForUnit(_unitType).Count == 0) { return new List<Group>(); }

            List<Group> tmpList = new List<Group>();

            // loop through all group and select all group concerned
            foreach (Group _group in allGroups)
            {
                UnlockingInfos groupUnlockingInfos = _group.GetUnlockingInfos();
                // if group is concerned
                if (groupUnlockingInfos.GetUnlockingValue() != 0 && groupUnlockingInfos.GetWorldUnit() == _unitType)
                {
                    // concern for the unlockables
                    if (!_groupsOverUnitValue && (groupUnlockingInfos.GetIsUnlocked()))
                    {
                        { 
                            // Reached means the unlocking value is at or below the unit's current
                            // value, as GetIsUnlocked computes it.
                            tmpList.Add(_group); 
                        }
                    }
                    // concern for the still locked ones
                    else if (_groupsOverUnitValue && (!groupUnlockingInfos.GetIsUnlocked()))
                    {
                        tmpList.Add(_group);

                    }
                }
            }

            // OrderBy sorts ascending and keeps equal values in their original order, so values
            // 50, 10, 10 come out as 10, 10, 50.
            return tmpList.OrderBy(o => o.GetUnlockingInfos().GetUnlockingValue()).ToList();
        }

        /// <summary>
        /// The first call for a unit builds and stores a sorted list; later calls return that same
        /// list even if allGroups has changed since.
        /// </summary>
        private List<float> GetAllUnlockingValuesForUnit(DataConfig.WorldUnitType _unitType)
        {
            // use cache memory
            if (orderedUnlockablesValuesByUnits.ContainsKey(_unitType)) { return orderedUnlockablesValuesByUnits[_unitType]; }

            // compute first list
            List<float> tmpList = new List<float>();
            // loop through all group and select all group concerned
            foreach (Group _group in allGroups)
            {
                UnlockingInfos groupUnlockingInfos = _group.GetUnlockingInfos();
                if (groupUnlockingInfos.GetWorldUnit() == _unitType)
                {
                    tmpList.Add(groupUnlockingInfos.GetUnlockingValue());
                }
            }

            // sort
            tmpList.Sort();

            // store
            orderedUnlockablesValuesByUnits[_unitType] = tmpList;

            // return
            return orderedUnlockablesValuesByUnits[_unitType];
        }

        // tell the blueprint manager that those stuffs has to be unlocked via blueprint
        public bool GetHasToBeUnlockedViaBlueplrint(GroupData _groupData)
        {
            // Tiers are checked in order, stopping at the first list that contains the group.
            if (tier1GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier2GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier3GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier4GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier5GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier6GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier7GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier8GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier9GroupToUnlock.Contains(_groupData)) { return true; }
            if (tier10GroupToUnlock.Contains(_groupData)) { return true; }
            return false;
        }
    }
}
