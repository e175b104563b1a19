/*
 * Counts insect rockets and collects the flowers that seed spreaders are growing, recomputing both
 * each time an insect rocket is sent to space. Start resolves the configured seed-spreader group
 * data into groups once. SendSomethingInSpace filters on the insect rocket group and then rescans
 * every world object, rebuilding the rocket count and the flower list from scratch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	public class GlobalVegetationHandler : MonoBehaviour
	{

		int flowersPerRocket = 100;
		public PlayerVegetationAround playerVegetationAround;
		public GroupData groupRocketInsects;
		public List<GroupData> groupDataSeedSpreader;
		int rocketSent = 0;
		List<Group> groupsSeedSpreader;
		List<GameObject> flowersInWorld;

		void Start()
		{
			groupsSeedSpreader = new List<Group>();

			foreach (GroupData groupData in groupDataSeedSpreader)
			{
				groupsSeedSpreader.Add(GroupsHandler.GetGroupViaId(groupData.id));
			}
		}

		public void SendSomethingInSpace(Group _group)

		{

			// Any other launched group is ignored, so a rescan only follows an insect rocket.
			if (_group != GroupsHandler.GetGroupViaId(groupRocketInsects.id))
				return;

			SetRocketsAndFlowerOfWorld();
		}

		void SetRocketsAndFlowerOfWorld()
		{
			List<WorldObject> allWorldObjects = WorldObjectsHandler.GetAllWorldObjects();
			var insectGroup = GroupsHandler.GetGroupViaId(groupRocketInsects.id);
			flowersInWorld = new List<GameObject>();

			// The count is reset here and the flower list was just recreated, so each rescan
			// reflects the current world instead of adding to earlier results.
			rocketSent = 0;
			foreach (var item in allWorldObjects)
			{
				if (item.GetGroup() == insectGroup)
				{
					rocketSent++;
				}

				foreach (var groupSeed in groupsSeedSpreader)
				{
					if (item.GetGroup() == groupSeed)
					{
						var inventory = InventoriesHandler.GetInventoryById(item.GetLinkedInventoryId());
						// Only the first item in the spreader's inventory counts. An empty
						// inventory, or a first item without a GroupItem group, skips this
						// spreader, and the break also stops checking the remaining seed groups
						// for it.
						if (inventory.GetInsideWorldObjects().Count <= 0 || inventory.GetInsideWorldObjects()[0] == null || inventory.GetInsideWorldObjects()[0].GetGroup() == null || !(inventory.GetInsideWorldObjects()[0].GetGroup() is GroupItem))
							break;
						var containedGroup = (GroupItem)inventory.GetInsideWorldObjects()[0].GetGroup();

						var grower = containedGroup.GetGrowableGroup();
						// A contained item with no growable group adds no flower.
						if (grower == null)
							break;

						flowersInWorld.Add(grower.GetAssociatedGameObject());

						break;
					}
				}
			}

		}
	}
}
