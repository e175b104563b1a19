/*
 * Converts world objects and inventories to and from their save forms. Vectors, rotations, colors,
 * id lists and group lists go through DataTreatments and GroupsHandler string helpers. When
 * loading, world objects must be rebuilt and gathered into an id map before inventories, because
 * JsonableToInventory finds its contents only through that map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	public static class JsonablesHelper
	{
		public static JsonableWorldObject WorldObjectToJsonable(WorldObject _worldObject)
		{
			// Wear is always written as 0. Growth is rounded to the nearest int, so 42.6 is stored
			// as 43.
			return new JsonableWorldObject(_worldObject.GetId(), _worldObject.GetGroup().id, _worldObject.GetLinkedInventoryId(), GroupsHandler.GetGroupsStringIds(_worldObject.GetLinkedGroups()), DataTreatments.Vector3ToString(_worldObject.GetPosition()), DataTreatments.QuaternionToString(_worldObject.GetRotation()), DataTreatments.ColorToString(_worldObject.GetColor()), _worldObject.GetText(), 0, DataTreatments.IntListToString(_worldObject.GetPanelsId()), Mathf.RoundToInt(_worldObject.GetGrowth()), _worldObject.GetSetting());
		}

		public static WorldObject JsonableToWorldObject(JsonableWorldObject _jsonableWorldObject)
		{
			// No wear value is passed back, so the saved wear field is not used here.
			return new WorldObject(_jsonableWorldObject.id, GroupsHandler.GetGroupViaId(_jsonableWorldObject.gId), DataTreatments.StringToVector3(_jsonableWorldObject.pos), DataTreatments.StringToQuaternion(_jsonableWorldObject.rot), DataTreatments.StringToColor(_jsonableWorldObject.color), _jsonableWorldObject.text, GroupsHandler.GetGroupsViaString(_jsonableWorldObject.liGrps), _jsonableWorldObject.liId, DataTreatments.StringToIntList(_jsonableWorldObject.pnls), _jsonableWorldObject.grwth, _jsonableWorldObject.set);
		}

		/// <summary>
		/// Joins the ids of the contained objects with commas, so ids 5 and 8 give "5,8" and an
		/// empty inventory gives "". Logistics groups and priority come from the inventory's
		/// logistic entity.
		/// </summary>
		public static JsonableInventory InventoryToJsonable(Inventory _inventory)
		{
			string worldObjectIds = "";
			foreach (WorldObject worldObject in _inventory.GetInsideWorldObjects())
			{
				worldObjectIds = worldObjectIds + worldObject.GetId().ToString() + ",";
			}
			if (worldObjectIds.Length > 0)
			{
				worldObjectIds = worldObjectIds.Remove(worldObjectIds.Length - 1);
			}
			return new JsonableInventory(_inventory.GetId(), worldObjectIds, _inventory.GetSize(), GroupsHandler.GetGroupsStringIds(_inventory.GetLogisticEntity().GetDemandGroups()), GroupsHandler.GetGroupsStringIds(_inventory.GetLogisticEntity().GetSupplyGroups()), _inventory.GetLogisticEntity().GetPriority());
		}

		public static Inventory JsonableToInventory(JsonableInventory _jsonableInventory, Dictionary<int, WorldObject> _objectMap)
		{
			List<WorldObject> worldObjects = new List<WorldObject>();
			// Empty pieces from "" or stray commas are skipped. An id that fails to parse becomes
			// 0 and is looked up like any other. Ids missing from the map are dropped without
			// error.
			string[] idStrings = _jsonableInventory.woIds.Split(',', StringSplitOptions.None);
			for (int i = 0; i < idStrings.Length; i++)
			{
				if (!(idStrings[i] == ""))
				{
					int worldObjectId;
					int.TryParse(idStrings[i], out worldObjectId);
					if (_objectMap.ContainsKey(worldObjectId))
					{
						worldObjects.Add(_objectMap[worldObjectId]);
					}
				}
			}
			// Inventory takes supply groups before demand groups, the reverse of
			// JsonableInventory's constructor order.
			return new Inventory(_jsonableInventory.id, _jsonableInventory.size, worldObjects, GroupsHandler.GetGroupsViaString(_jsonableInventory.supplyGrps), GroupsHandler.GetGroupsViaString(_jsonableInventory.demandGrps), _jsonableInventory.priority);
		}
	}
}
