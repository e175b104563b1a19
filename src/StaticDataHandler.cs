/*
 * Persistent singleton that turns the StaticAvailableObjects group data into runtime groups.
 * LoadStaticData wraps each entry as a constructible or item group and registers them with
 * GroupsHandler. It then gives each group a recipe built from the matching data entry's
 * ingredients.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	public class StaticDataHandler : MonoBehaviour
	{
		private static StaticDataHandler Instance;
		private List<GroupData> groupsData;
		public StaticAvailableObjects staticAvailableObjects;

		private void Awake()
		{
			if(!Instance)
			{
                Instance = this;
                this.gameObject.transform.parent = null;
                // The list is taken from the asset only by the instance that survives; duplicates
                // destroy themselves before reaching this point.
                this.groupsData = staticAvailableObjects.groupsData;
                DontDestroyOnLoad(this.gameObject);

            }
            else
            {
                Destroy(this.gameObject);
            }
		}

		public void LoadStaticData()
		{
			List<Group> groups = new List<Group>();
			foreach (GroupData groupData in groupsData)
			{
				if(groupData == null)
					continue;
				
				// Null entries and entries of neither subclass are skipped, so they get no group.
				if(groupData is GroupDataConstructible)
					groups.Add(new GroupConstructible((GroupDataConstructible)groupData));
				else if(groupData is GroupDataItem)
					groups.Add(new GroupItem((GroupDataItem)groupData));
			}
			GroupsHandler.SetAllGroups(groups);

			foreach (Group group in GroupsHandler.GetAllGroups())
			{
				// Every group is checked against every data entry; if two entries share an id, the
				// later entry's recipe replaces the earlier one.
				foreach (GroupData groupData in groupsData)
				{
					if (groupData != null && groupData.id == group.id)
					{
						Recipe recipe = new Recipe(group.id, groupData.recipeIngredients);
						group.SetRecipe(recipe);
					}
				}
			}
		}
	}
}
