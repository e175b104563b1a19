/*
 * Asset holding the ordered list of every GroupData, which StaticDataHandler turns into runtime
 * groups. GenerateList switches localization to English, then gathers name and description keys
 * for each group that has no localized name. It logs the result and copies it to the system
 * clipboard.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SpaceCraft
{
    [CreateAssetMenu(fileName = "StaticAvailableObjects", menuName = "Planet Crafter/StaticAvailableObjects")]
    public class StaticAvailableObjects : ScriptableObject {
        [Header("All available groups objects")]
        public List<GroupData> groupsData;

        private void GenerateNamesEmpty()
        {
            GenerateList();
        }

        /// <summary>
        /// Removes the group before looking up the anchor, so the index is right after the removal;
        /// if the anchor is missing, IndexOf gives -1 and the group is inserted at position 0.
        /// </summary>
        private void MoveGroup(GroupData _groupToMove, GroupData _afterGroup)
        {
            this.groupsData.Remove(_groupToMove);
            int index = this.groupsData.IndexOf(_afterGroup);
            this.groupsData.Insert(index + 1, _groupToMove);
        }

        private void GenerateList()
        {
            Localization.SetCsvName("LocalizationSpaceCrafter");
            Localization.SetLangage("english");
            string ids = "";
            foreach (GroupData groupData in this.groupsData)
            {
                string id = GameConfig.localizationGroupNameId + groupData.id + "\n";
                id += GameConfig.localizationGroupDescriptionId + groupData.id + "\n";
                string localizedStringName = Localization.GetLocalizedString(GameConfig.localizationGroupNameId + groupData.id);
                // Both keys are added only when the name lookup comes back empty or null; a
                // description with no translation is not checked.
                if (localizedStringName == "" || localizedStringName == null)
                {
                    ids += id;
                }
            }

            Debug.Log(ids);
            GUIUtility.systemCopyBuffer = ids;
        }
    }
}
