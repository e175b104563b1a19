/*
 * Decides at scene start whether a prop placed in the level should stay visible, given the loaded
 * save. When randomized mineables are on and the randomizer maps this prop's group to another, the
 * randomizer takes over. Otherwise a coroutine waits for world data and looks up the saved
 * WorldObject by the scene unique id. Randomly appearing props with no saved object get one
 * created and roll against chanceToAppear. A prop with a saved object is hidden unless that object
 * was placed more than 2 units away without coming from the database.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	[RequireComponent(typeof(WorldUniqueId))]
	[RequireComponent(typeof(WorldObjectAssociated))]
	public class WorldObjectFromScene : MonoBehaviour
	{
		[SerializeField] private GroupData groupData;
		public bool randomAppearance;
		[Range(0, 100)]
		public float chanceToAppear = 100;
		
		/// <summary>
		/// Static, so the manager lookups happen once and are shared by all instances.
		/// </summary>
		private static WorldRandomizer worldRandomizer;
		private static GameSettingsHandler gameSettingsHandler;
		private bool doNotRandomize;
		
		void Start()
		{
			if (gameSettingsHandler == null)
			{
				gameSettingsHandler = Managers.GetManager<GameSettingsHandler>();
			}
			if (worldRandomizer == null)
			{
				worldRandomizer = Managers.GetManager<WorldRandomizer>();
			}
			
			// With mineables randomized, a prop the randomizer replaces leaves the saved-state check
			// to its replacement.
			if (!doNotRandomize && gameSettingsHandler.GetCurrentGameSettings().GetRandomizeMineables()
			    && worldRandomizer != null && (worldRandomizer.GetReplacementForGroup(groupData) ?? groupData) != groupData)
			{
				worldRandomizer.ReplaceWorldObjectFromScene(this);
			}
			else
			{
				StartCoroutine(CheckIfWorldObjectsInited(0.1f));
			}
		}

		IEnumerator CheckIfWorldObjectsInited(float timeRepeat)
		{
			// Polls every timeRepeat seconds until WorldObjectsHandler reports loaded data; each
			// branch then ends the loop.
			while (true)
			{
				if (WorldObjectsHandler.GetHasLoadedData())
				{
					WorldObject worldObject = WorldObjectsHandler.GetWorldObjectViaId(GetUniqueId());
					if (worldObject == null && randomAppearance)
					{
						worldObject = WorldObjectsHandler.CreateNewWorldObject(GroupsHandler.GetGroupViaId(GetGroupData().id), GetUniqueId(), null);
						worldObject.SetDontSaveMe(false);
						GetComponent<WorldObjectAssociated>().SetWorldObject(worldObject);

						// Random.Range with floats includes both ends, so 100 always passes. With
						// chanceToAppear 30, a roll of 20 keeps the prop, while a roll of 45 falls
						// through to hiding it and leaves its new object unplaced.
						if (chanceToAppear >= Random.Range(1f, 100f))
						{
							worldObject.SetPositionAndRotation(gameObject.transform.position, gameObject.transform.rotation);
							
							if (GetComponent<InventoryAssociated>() != null)
							{
								worldObject.SetLinkedInventoryId(GetComponent<InventoryAssociated>().GetInventory().GetId());
							}
							break;
						}
					}
					else if (worldObject != null && !worldObject.GetIsFromDb() && worldObject.GetIsPlaced() &&
					         Vector3.Distance(worldObject.GetPosition(), transform.position) > 2f)
					{
						break;
					}
					// A null object, meaning nothing saved and no random appearance, leaves the
					// prop visible.
					HideWorldObject(worldObject);

					break;
				}

				yield return new WaitForSeconds(timeRepeat);
			}
		}
		
		private void HideWorldObject(WorldObject _worldObject)
		{
			// Objects flagged don't-save, such as those GetWorldObject creates lazily, never hide
			// the prop.
			if (_worldObject != null && !_worldObject.GetDontSaveMe())
			{
				gameObject.SetActive(false);
			}
		}
		
		public GroupData GetGroupData()
		{
			return groupData;
		}
		
		public int GetUniqueId()
		{
			return this.GetComponent<WorldUniqueId>().GetWorldUniqueId();
		}

		public void SetDoNotRandomize()
		{
			doNotRandomize = true;
		}
	}
}
