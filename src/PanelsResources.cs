/*
 * Maps panel subtypes to prefabs and constructible groups through three parallel lists with
 * matching indices, so panelsSubtypes[i] pairs with panelsGameObjects[i] and panelsGroupItems[i].
 * Lookups scan in order and return the first match, or null when the subtype is absent.
 */
namespace SpaceCraft 
{
    using System.Collections.Generic;
    using UnityEngine;

    public class PanelsResources : MonoBehaviour
    {
        public List<DataConfig.BuildPanelSubType> panelsSubtypes;
        public List<GameObject> panelsGameObjects;
        public List<GroupDataConstructible> panelsGroupItems;

        public GameObject GetPanelGameObject(DataConfig.BuildPanelSubType _subPanelType)
        {
            for (int i = 0; i < this.panelsSubtypes.Count; i++)
            {
                if (this.panelsSubtypes[i] == _subPanelType)
                {
                    return this.panelsGameObjects[i];
                }
            }
            return null;
        }

        public GroupConstructible GetPanelGroupConstructible(DataConfig.BuildPanelSubType _subPanelType)
        {
            for (int i = 0; i < this.panelsSubtypes.Count; i++)
            {
                if (this.panelsSubtypes[i] == _subPanelType)
                {
                    // A null group entry at a matching index does not end the search; scanning
                    // continues to any later entry with the same subtype.
                    if (this.panelsGroupItems[i] != null)
                    {
                        // The asset's id is resolved to the runtime group, then cast; a group of
                        // another runtime type throws InvalidCastException.
                        return (GroupConstructible) GroupsHandler.GetGroupViaId(this.panelsGroupItems[i].id);
                    }
                }
            }
            return null;
        }

    }
}
