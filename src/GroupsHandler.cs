/*
 * Keeps the global registry of groups in static lists. SetAllGroups stores the full list and
 * splits it into item and constructible lists, and every lookup by id scans that full list.
 * Unlocked groups are tracked in a separate list, which must be supplied through SetUnlockedGroups
 * before any unlock call or unlock check. The getters return the stored lists themselves, so
 * anything a caller adds or removes changes the registry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SpaceCraft
{
    public static class GroupsHandler
    {
        private static List<GroupItem> groupsItem;
        private static List<GroupConstructible> groupsConstructible;
        private static List<Group> allGroups;

        private static List<Group> unlockedGroups;

        // Groups
        public static void SetAllGroups(List<Group> _groups)
        {
            // The caller's list is kept as it is, not copied. Groups that are neither GroupItem
            // nor GroupConstructible appear only in this list.
            allGroups = _groups;

            groupsItem = new List<GroupItem>();
            groupsConstructible = new List<GroupConstructible>();
            foreach (Group _group in _groups)
            {
                if (_group is GroupItem)
                {
                    groupsItem.Add((GroupItem)_group);
                }
                else if(_group is GroupConstructible)
                {
                    groupsConstructible.Add((GroupConstructible)_group);
                }
            }
        }

        /// <summary>Get the list of construtible</summary>
        public static List<GroupConstructible> GetGroupsConstructible()
        {
            return groupsConstructible;
        }
        public static List<GroupItem> GetGroupsItem()
        {
            return groupsItem;
        }

        /// <summary>Get the list of all groups</summary>
        public static List<Group> GetAllGroups()
        {
            return allGroups;
        }

        /// <summary>Get the Group via is id</summary>
        public static Group GetGroupViaId(string _askedGroupId)
        {
            // Linear search on exact id equality. If ids repeat, the first match in list order
            // wins.
            foreach (Group _group in allGroups)
            {
                if (_askedGroupId == _group.id)
                {
                    return _group;
                }
            }
            // An unknown id is reported as a critical error, and null is still returned to the
            // caller.
            ErrorsHandler.CriticalError("Le groupe " + _askedGroupId + " présent dans la SavedDb n'existe pas dans les scriptables objects (groupData)");
            return null;
        }

        // Unlockables

        public static void SetUnlockedGroups(List<Group> _unlockedGroups) { unlockedGroups = _unlockedGroups; }

        public static void UnlockGroupGlobally(Group _group, bool _forceDisplayImmediate = true, bool _showPopup = true)
        {
            // Unlocking only acts once per group: a group already in the list is neither added
            // again nor announced with another popup.
            if (!unlockedGroups.Contains(_group))
            {
                unlockedGroups.Add(_group);
                if (_showPopup)
                {
                    Managers.GetManager<PopupsHandler>().PopNewUnlockable(_group, _forceDisplayImmediate);
                }
            }
        }
        public static bool IsGloballyUnlocked(Group _group)
        {
            return unlockedGroups.Contains(_group);
        }
        
        public static List<Group> GetUnlockedGroups()
        {
            return unlockedGroups;
        }

        public static List<Group> GetGroupsViaString(string _groupsIdString)
        {
            List<Group> _groups = new List<Group>();
            if (string.IsNullOrEmpty(_groupsIdString))
            {
                return _groups;
            }
            // Ids are comma separated and trimmed, so "a, b" yields the groups a and b. An id not
            // found in the registry raises the critical error from GetGroupViaId and is left out
            // of the result.
            foreach (string _id in _groupsIdString.Split(','))
            {
                if (GetGroupViaId(_id.Trim()) != null)
                {
                    _groups.Add(GetGroupViaId(_id.Trim()));
                }
            }
            return _groups;
        }

        public static string GetGroupsStringIds(List<Group> _groups)
        {
            List<string> _ids = new List<string>();
            if (_groups != null)
            {
                foreach (Group _group in _groups)
                {
                    _ids.Add(_group.GetId());
                }
            }
            // Reverses GetGroupsViaString: groups A and B give "A,B", and a null or empty list
            // gives an empty string.
            return string.Join(",", _ids.ToArray());
        }
    }
}
