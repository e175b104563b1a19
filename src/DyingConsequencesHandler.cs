/*
 * Applies the death penalty chosen in the current game settings. The options are nothing, moving a
 * random share of backpack items into a canister spawned at the player's feet, deleting every
 * destroyable backpack item, or deleting the save and returning to the intro scene. The setting is
 * read from GameSettingsHandler on each call, so a settings change applies at the next death. The
 * canister is placed by a downward raycast from just above the player. It gets an
 * InventoryDestroyWhenEmpty component pointed at its own inventory.
 */
namespace SpaceCraft
{
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public static class DyingConsequencesHandler
	{
		// Percent of having a particular item dropped (useful for the DROP SOME ITEM option)
		private static float percentageChanceToLoseItemOnDeathStandard = 50;

		public static void HandleDyingConsequences(PlayerMainController _playerMainController, Group _containerGroup)
		{
			DataConfig.GameSettingDyingConsequences _dyingSetting = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetDyingConsequences();
			if (_dyingSetting == DataConfig.GameSettingDyingConsequences.NoConsequences)
			{
				return;
			}

			// Drop some items
			if (_dyingSetting == DataConfig.GameSettingDyingConsequences.DropSomeItems)
			{
				// If inventory has items
				Inventory playerInventory = _playerMainController.GetPlayerBackpack().GetInventory();
				System.Collections.Generic.List<WorldObject> _playerBackPackWorldObjects = playerInventory.GetInsideWorldObjects();
				// An empty backpack returns before any canister is spawned.
				if (_playerBackPackWorldObjects.Count == 0)
				{
					return;
				}
				float _percentageChanceToLoseItem = percentageChanceToLoseItemOnDeathStandard;
				// With four items or fewer, every item is moved. For example, 3 items sets the
				// chance to 100, and Random.Range(0, 100) on ints returns 0 to 99, so each roll
				// passes.
				if (_playerBackPackWorldObjects.Count <= 4)
				{
					_percentageChanceToLoseItem = 100;
				}

				// Spawn container and destroy when empty
				GameObject _containerGo = SpawnAndReturnCanister(_playerMainController.transform.position, _containerGroup);
				InventoryAssociated _inventoryAssociated = _containerGo.GetComponent<InventoryAssociated>();
				
				_containerGo.AddComponent<InventoryDestroyWhenEmpty>().SetReferenceInventory(_inventoryAssociated.GetInventory());

				// Transfer items from player to container
				if (_inventoryAssociated != null)
				{
					Inventory _localInventory = _inventoryAssociated.GetInventory();
					// When AddItem reports failure, the item is simply left in the backpack.
					_localInventory.SetSize(30);
					Managers.GetManager<BaseHudHandler>().DisplayCursorText("Dying_Info_Drop_Some_Items", 6f, "");
					// Loop backwards to avoid index errors when removing items
					for (int i = _playerBackPackWorldObjects.Count - 1; i > -1; i--)
					{
						// With the standard 50, the roll passes for draws 0 to 49, which is about
						// half the items.
						if (_percentageChanceToLoseItem > Random.Range(0, 100))
						{
							// Check if it's not undestroyable item
							WorldObject _worldObject = _playerBackPackWorldObjects[i];
							// An item is kept when its group is a GroupItem flagged as unable to
							// be destroyed. Any other group is eligible.
							if (!(_worldObject.GetGroup() is GroupItem) || !((GroupItem)_worldObject.GetGroup()).GetCantBeDestroyed())
							{
								// Transfer item add if success
								if (_localInventory.AddItem(_worldObject))
								{
									// The item is removed only after a successful add, so it
									// cannot vanish when the canister refuses it.
									playerInventory.RemoveItem(_worldObject, false);
								}
							}
						}
					}
				}
			}
			// Drop all items
			else if (_dyingSetting == DataConfig.GameSettingDyingConsequences.DropAllItems)
			{
				Inventory playerInventory = _playerMainController.GetPlayerBackpack().GetInventory();
				System.Collections.Generic.List<WorldObject> _playerBackPackWorldObjects = playerInventory.GetInsideWorldObjects();
				// Loop backwards to avoid index errors when removing items
				for (int i = _playerBackPackWorldObjects.Count - 1; i > -1; i--)
				{
					WorldObject _worldObject = _playerBackPackWorldObjects[i];
					// Check if it's not undestroyable item
					if (!(_worldObject.GetGroup() is GroupItem) || !((GroupItem)_worldObject.GetGroup()).GetCantBeDestroyed())
					{
						// Here items are removed with the flag set to true and are not placed
						// anywhere else, unlike the drop-some branch.
						playerInventory.RemoveItem(_worldObject, true);
					}
				}
				Managers.GetManager<BaseHudHandler>().DisplayCursorText("Dying_Info_Lost_All_Items", 6f, "");
			}
			// Delete save file
			else if (_dyingSetting == DataConfig.GameSettingDyingConsequences.DeleteSaveFile)
			{
				JSONExport.DeleteSaveFile(Managers.GetManager<SavedDataHandler>().GetCurrentSaveFileName());
				// LoadScene with only a name uses single mode, which replaces every open scene.
				SceneManager.LoadScene("Intro");
			}
		}

		private static GameObject SpawnAndReturnCanister(Vector3 _playerPosition, Group _containerGroup)
		{
			// The ray starts half a unit off on x and z and one unit above the player, and points
			// straight down.
			Vector3 _rayOrigin = new Vector3(_playerPosition.x + 0.5f, _playerPosition.y + 1, _playerPosition.z + 0.5f);
			Ray _ray = new Ray(_rayOrigin, Vector3.up * -1);
			// This is the fallback when the ray hits nothing. Subtracting Vector3.up * -0.75 lifts
			// the canister 0.75 above the player, with no rotation.
			Vector3 _position = _playerPosition - Vector3.up * -0.75f;
			Quaternion _rotation = Quaternion.identity;
			// The mask excludes the layers named in GameConfig.commonIgnoredAndWater, so the ray
			// can hit any other layer within 500 units.
			int _layersToIgnore = ~LayerMask.GetMask(GameConfig.commonIgnoredAndWater);
			if (Physics.Raycast(_ray, out RaycastHit _hit, 500f, _layersToIgnore)) // gets rough ground level
			{
				_position = _hit.point + Vector3.up * -0.1f;
				float _randomRotationAngle = Random.value * 360;
				Quaternion _downRotation = Quaternion.Euler(0, 0, _randomRotationAngle);
				// The canister is sunk 0.1 below the hit point and faces along the ground normal.
				// It is turned by a random angle of 0 to 360 about that axis and tilted 90 degrees
				// on x.
				_rotation = Quaternion.LookRotation(_hit.normal) * (_downRotation * Quaternion.Euler(90f, 0f, 0f)); // sets ready transform rotation
			}
			return WorldObjectsHandler.CreateAndInstantiateWorldObject(_containerGroup, _position, _rotation);
		}
	}
}
