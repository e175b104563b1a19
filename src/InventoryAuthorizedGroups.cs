/*
 * Builds, on the first request, the whitelist of groups an inventory accepts, by scanning every
 * item group in GroupsHandler against the serialized categories and subcategories. Later calls
 * return the cached list, so GroupsHandler must be filled before the first call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryAuthorizedGroups : MonoBehaviour
    {
        [SerializeField]
        private List<DataConfig.ItemCategory> authorizedItemCategories;
        [SerializeField]
        private List<DataConfig.ItemSubCategory> authorizedItemSubCategories;
        private List<Group> authorizedGroups;

        public List<Group> GetAuthorizedGroups()
        {
            if(authorizedGroups == null)
            {
                authorizedGroups = new List<Group>();
                List<GroupItem> _allItems= GroupsHandler.GetGroupsItem();
                foreach(DataConfig.ItemCategory _authorizedCategorie in authorizedItemCategories)
                {
                    foreach(GroupItem _item in _allItems)
                    {
                        if(_item.GetItemCategory() == _authorizedCategorie)
                        {
                            // Each match is fetched again by id from the registry. An item
                            // matching both an authorized category and an authorized subcategory
                            // is added twice.
                            authorizedGroups.Add(GroupsHandler.GetGroupViaId(_item.id));
                        }
                    }
                }
                foreach(DataConfig.ItemSubCategory _authorizedSubCategorie in authorizedItemSubCategories)
                {
                    foreach(GroupItem _item in _allItems)
                    {
                        if(_item.GetItemSubCategory() == _authorizedSubCategorie)
                        {
                            authorizedGroups.Add(GroupsHandler.GetGroupViaId(_item.id));
                        }
                    }
                }
            }

            return authorizedGroups;
        }
    }
}
