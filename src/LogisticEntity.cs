/*
 * Holds one logistics participant's demand groups, supply groups, a priority and a count of
 * waiting demand slots. Every set or add on either list runs SanitizeGroups so that a group in the
 * list just changed is removed from the other one; the latest assignment wins when a group would
 * be in both. Both lists are null until set or added to, and the Has methods treat null as empty.
 */
using System.Collections.Generic;

namespace SpaceCraft
{
    public class LogisticEntity
    {
        private List<Group> demandGroups;
        private List<Group> supplyGroups;

        private int priority;

        public int waitingDemandSlots { get; set; }

        public List<Group> GetDemandGroups()
        {
            return demandGroups;
        }

        public void SetDemandGroups(List<Group> _demandGroups)
        {
            // The given list is stored by reference, so later sanitizing edits the caller's list
            // instance.
            demandGroups = _demandGroups;
            // Example: supply {A, B}, then SetDemandGroups({B, C}) removes B, leaving supply {A}.
            SanitizeGroups(demandGroups, supplyGroups);
        }
        public void AddDemandGroup(Group _group)
        {
            if (demandGroups == null)
            {
                demandGroups = new List<Group>();
            }
            // Duplicates are skipped here; a list passed to the setter is kept as given.
            if (!demandGroups.Contains(_group))
            {
                demandGroups.Add(_group);
            }
            SanitizeGroups(demandGroups, supplyGroups);
        }
        public bool HasDemandGroups()
        {
            return demandGroups != null && demandGroups.Count > 0;
        }

        public List<Group> GetSupplyGroups()
        {
            return supplyGroups;
        }
        public void SetSupplyGroups(List<Group> _supplyGroups)
        {
            supplyGroups = _supplyGroups;
            SanitizeGroups(supplyGroups, demandGroups);
        }
        public void AddSupplyGroup(Group _group)
        {
            if (supplyGroups == null)
            {
                supplyGroups = new List<Group>();
            }
            if (!supplyGroups.Contains(_group))
            {
                supplyGroups.Add(_group);
            }
            SanitizeGroups(supplyGroups, demandGroups);
        }
        public bool HasSupplyGroups()
        {
            return supplyGroups != null && supplyGroups.Count > 0;
        }
        
        /// <summary>
        /// Requires the demand list to have been set or added to first; a null list throws here.
        /// </summary>
        public void ClearDemandGroups()
        {
            demandGroups.Clear();
        }

        public void ClearSupplyGroups()
        {
            supplyGroups.Clear();
        }

        public bool HasDemandOrSupplyGroups()
        {
            return HasSupplyGroups() || HasDemandGroups();
        }

        private void SanitizeGroups(List<Group> _groupsToPrioritize, List<Group> _groupsToRemoveFrom)
        {
            // When either list is null there is nothing to conflict yet; the next change to the
            // other list runs the check in the opposite direction.
            if (_groupsToPrioritize == null || _groupsToRemoveFrom == null)
                return;

            foreach (var groupToPrioritize in _groupsToPrioritize)
            {
                if (_groupsToRemoveFrom.Contains(groupToPrioritize))
                {
                    // Remove drops only the first matching entry.
                    _groupsToRemoveFrom.Remove(groupToPrioritize);
                }
            }
        }

        public int GetPriority()
        {
            return priority;
        }

        public void SetPriority(int _newPriority)
        {
            priority = _newPriority;
        }
    }
}
