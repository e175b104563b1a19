/*
 * Ties a GameObject to its WorldObject and hands that object to each behaviour on the same
 * GameObject that needs it. Scene-placed props get a WorldObject built lazily on first request,
 * flagged so it is not saved. It also rebuilds the panel list from child Panel components and can
 * copy the transform into the WorldObject after a delay.
 */
using UnityEngine;

namespace SpaceCraft
{
	public class WorldObjectAssociated : MonoBehaviour
	{
		private WorldObject worldObjectAssociated;

		/// <summary>
		/// Serialized mirror of the associated object's id for the Inspector, set by
		/// SetForInspector and 0 when nothing is associated.
		/// </summary>
		[SerializeField] private int worldObjectId;

		private void SetForInspector()
		{
			if (worldObjectAssociated == null)
			{
				worldObjectId = 0;
				return;
			}
			worldObjectId = worldObjectAssociated.GetId();
		}
		
		/// <summary>
		/// Each listed component is optional; only those present on this GameObject receive the
		/// object.
		/// </summary>
		public void SetWorldObject(WorldObject _worldObject)
		{
			this.worldObjectAssociated = _worldObject;
			if (GetComponent<WorldObjectColor>() != null)
			{
				GetComponent<WorldObjectColor>().SetWorldObjectForColor(worldObjectAssociated);
			}
			if (GetComponent<WorldObjectText>() != null)
			{
				GetComponent<WorldObjectText>().SetWorldObjectForText(worldObjectAssociated);
			}

			if (GetComponent<RequireEnergy>() != null)
			{
				GetComponent<RequireEnergy>().SetWorldObjectForEnergy(worldObjectAssociated);
			}
			
			if (GetComponent<MachineOutsideGrower>() != null)
			{
				GetComponent<MachineOutsideGrower>().SetWorldObjectForGrower(worldObjectAssociated);
			}
			
			if (GetComponent<MachineGrowerIfLinkedGroup>() != null)
			{
				GetComponent<MachineGrowerIfLinkedGroup>().SetWorldObjectForGrowerLink(worldObjectAssociated);
			}
			
			if (GetComponent<MachineFlockSpawner>() != null)
			{
				GetComponent<MachineFlockSpawner>().SetWorldObjectForSpawner(worldObjectAssociated);
			}

			if (GetComponent<MachineConvertRecipe>() != null)
			{
				GetComponent<MachineConvertRecipe>().SetWorldObjectForConvertRecipe(worldObjectAssociated);
			}
			
			if (GetComponent<MachineTradePlatform>() != null)
			{
				GetComponent<MachineTradePlatform>().SetWorldObjectForTradePlatform(worldObjectAssociated);
			}
			
			if (GetComponent<MachineDestructInventoryIfFull>() != null)
			{
				GetComponent<MachineDestructInventoryIfFull>().SetWorldObjectForDestructIfFull(worldObjectAssociated);
			}
		}
		
		public WorldObject GetWorldObject()
		{
			// Lazy path for objects that came with the scene: the new WorldObject uses the scene
			// unique id and is marked don't-save, and SetWorldObject distributes it. Without a
			// WorldObjectFromScene the result stays null.
			if (worldObjectAssociated == null)
			{
				WorldObjectFromScene worldObjectFromScene = GetComponent<WorldObjectFromScene>();
				if (worldObjectFromScene != null)
				{
					WorldObject newWorldObject = WorldObjectsHandler.CreateNewWorldObject(GroupsHandler.GetGroupViaId(worldObjectFromScene.GetGroupData().id), worldObjectFromScene.GetUniqueId(), this.gameObject);
					newWorldObject.SetDontSaveMe(true);
					SetWorldObject(newWorldObject);
				}
			}
			return worldObjectAssociated;
		}

		public void RefreshPanelsId()
		{
			// Indices follow the order in which GetComponentsInChildren returns the panels, each
			// being the int value of its sub panel type. An associated WorldObject must already be
			// set.
			var panelsId = new System.Collections.Generic.List<int>();
			
			foreach (Panel p in GetComponentsInChildren<Panel>())
			{
				int panelIndex = (int)p.GetSubPanelType();
				panelsId.Add(panelIndex);
			}
			
			worldObjectAssociated.SetPanelsId(panelsId);

			var requireEnergy = GetComponent<RequireEnergy>();
			
			if (requireEnergy != null)
			{
				requireEnergy.RefreshComponentsLists();
				requireEnergy.CheckEnergyStatus();
			}
		}

		public void AutoSavePositionAfterDelay(float _delay)
		{
			// Invoke calls the method by name after _delay seconds; the transform is read at that
			// moment, not now.
			Invoke(nameof(AutoSavePosition), _delay);
		}

		private void AutoSavePosition()
		{
			worldObjectAssociated.SetPositionAndRotation(transform.position, transform.rotation);
		}
		
	}
}
