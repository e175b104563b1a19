/*
 * Moves the whole game state between the running managers and a named save through JSONExport.
 * LoadSavedData reads the file and rebuilds, in a fixed order, the settings, world objects,
 * inventories, world units, tokens, messages, story events, terrain layers and player.
 * SaveWorldData runs the other way: it gathers each part into a Jsonable object and writes them
 * all in one call. GetSavedDataInfos reads a file only to fill a summary (corruption flag, game
 * settings and terraformation unit), which the GetSavedData getters then return. Only one instance
 * survives scene loads, so a file name set earlier stays in place when a later scene is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	public class SavedDataHandler : MonoBehaviour
	{
		public string saveFileName;
		private static SavedDataHandler Instance;
		/// <summary>
		/// Set only by LoadSavedData, and null until a save has been loaded.
		/// </summary>
		private JsonablePlayerState playerData;
		/// <summary>
		/// These three summary fields are written only by GetSavedDataInfos; before its first call
		/// they are null, false and null.
		/// </summary>
		private JsonableGameState lastSaveGameSettings;
		private bool lastSaveIsCorrupted;
		private WorldUnit lastSaveTerraformValue;

		/// <summary>
		/// Keeps the first instance and detaches it from its parent, because DontDestroyOnLoad acts
		/// only on root objects; any later copy destroys its own GameObject.
		/// </summary>
		private void Awake()
		{ 
			if(!Instance) 
			{
                Instance = this;
                this.gameObject.transform.parent = null;
                DontDestroyOnLoad(this.gameObject);            
            }
            else
            {
                Destroy(this.gameObject);
            }
		}

		public void SetSaveFileName(string _saveFileName)
		{
			this.saveFileName = _saveFileName;
		}
		
		public string GetCurrentSaveFileName()
		{
			return this.saveFileName;
		}

		public void LoadSavedData()
		{
			// Starts a timer that the call at the end of this method stops under the label
			// "Instantiate world".
			Performances.ExecutionTime(true, "");
			JSONExport.LoadFromJson(this.saveFileName);

			GameSettingsHandler gameSettingsManager = Managers.GetManager<GameSettingsHandler>();
			gameSettingsManager.InitGameSettings(JSONExport.GetGameStateData());
			// Runs after the settings read from the file have been applied.
			gameSettingsManager.ChangeGenerationForGroups();

			CraftManager.SetTotalCraftedObjects(JSONExport.GetPlayerStatsData().GetCraftedObjectsNumber());
			// World objects are restored before inventories, because LoadInventoriesData indexes
			// GetAllWorldObjects to resolve inventory contents.
			LoadWorldObjectsData(JSONExport.GetWorldObjectsData());
			LoadInventoriesData(JSONExport.GetInventoriesData());
			
			JsonableWorldState worldStateData = JSONExport.GetWorldStateData();
			WorldUnitsHandler worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
			worldUnitsHandler.CreateAndSetUnits(worldStateData);
			TokensHandler.SetTotalTokens(worldStateData.terraTokens);
			TokensHandler.SetAllTimeTokensNumber(worldStateData.allTimeTerraTokens);
			// Objects are placed only after world objects, inventories, world units and tokens
			// have all been restored.
			WorldObjectsHandler.PlaceAllWorldObjects();

			LoadMessagesData(JSONExport.GetMessagesData());
			LoadStoryEventsData(JSONExport.GetStoryEventsData());
			LoadTerrainLayersData(JSONExport.GetTerrainLayersData());
			
			PlayerMainController playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
			// Inventory ids 1 and 2 are used as the player's backpack and equipment, so both must
			// already be registered by LoadInventoriesData.
			playerMainController.GetPlayerBackpack().SetInventory(InventoriesHandler.GetInventoryById(1));
			playerMainController.GetPlayerEquipment().SetInventory(InventoriesHandler.GetInventoryById(2));
			// InitEquipment runs only after the equipment inventory has been attached.
			playerMainController.GetPlayerEquipment().InitEquipment();
			
			playerData = JSONExport.GetPlayerStateData();
			playerMainController.SetPlayerPlacement(playerData.GetPlayerPosition(), playerData.GetPlayerRotation());
			GroupsHandler.SetUnlockedGroups(playerData.GetUnlockedGroups());
			// Runs after the saved unlocked groups are set, so it works on the restored list.
			gameSettingsManager.AddUnlockedGroups();

			// Herb and larvae placement start after the player has been moved to the saved
			// position.
			playerMainController.GetPlayerVegetationAround().StartHerbsPlacement();
			playerMainController.GetPlayerLarvaeAround().StartLarvaePlacement();

			Managers.GetManager<LogisticManager>().InitLogistics();
			
			Performances.ExecutionTime(false, "Instantiate world");
		}

		public JsonablePlayerState GetLastLoadedPlayerData()
		{
			return this.playerData;
		}

		/// <summary>
		/// Reads a save for a summary without rebuilding the game world. On success, it creates
		/// world units from the file to take the terraformation unit with its label index set, and
		/// it keeps the game settings. On failure, it marks the save corrupted and stores a new
		/// JsonableGameState, so GetSavedDataInfosMode still has an object to read.
		/// </summary>
		public void GetSavedDataInfos(string _saveFileName)
		{
			if(JSONExport.LoadFromJson(_saveFileName))
			{
				JsonableWorldState worldStateData = JSONExport.GetWorldStateData();
				Managers.GetManager<WorldUnitsHandler>().CreateUnits(worldStateData);
				
				WorldUnit terraformUnit = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Terraformation);
				terraformUnit.SetCurrentLabelIndex();
				this.lastSaveTerraformValue = terraformUnit;
				
				this.lastSaveIsCorrupted = false;
				this.lastSaveGameSettings = JSONExport.GetGameStateData();
			}
			else
			{
				// lastSaveTerraformValue is not assigned on this path, so it keeps the unit from
				// any earlier successful call.
				this.lastSaveIsCorrupted = true;
				this.lastSaveGameSettings = new JsonableGameState();
			}
		}

		public bool GetSavedDataInfosCorrupted()
		{
			return this.lastSaveIsCorrupted;
		}
		
		public DataConfig.GameSettingMode GetSavedDataInfosMode()
		{
			return this.lastSaveGameSettings.GetGameMode();
		}

		public WorldUnit GetSavedDataTerraformUnit()
		{
			return this.lastSaveTerraformValue;
		}

		public JsonableGameState GetSavedDataJsonableGameState()
		{
			return this.lastSaveGameSettings;
		}
		
		/// <summary>
		/// Entries whose group id does not resolve through GroupsHandler are skipped, not
		/// converted; the rest replace the handler's whole list.
		/// </summary>
		private void LoadWorldObjectsData(List<JsonableWorldObject> _jsonableWorldObjects)
		{
			List<WorldObject> worldObjects = new List<WorldObject>();
			foreach (var jsonableWorldObject in _jsonableWorldObjects)
			{
				if (GroupsHandler.GetGroupViaId(jsonableWorldObject.gId) != null)
				{
					WorldObject worldObject = JsonablesHelper.JsonableToWorldObject(jsonableWorldObject);
					worldObjects.Add(worldObject);
				}
			}
			
			WorldObjectsHandler.SetAllWorldObjects(worldObjects);
		}
		
		private void LoadInventoriesData(List<JsonableInventory> _jsonableInventories)
		{
			List<Inventory> inventories = new List<Inventory>();
			List<WorldObject> allWorldObjects = WorldObjectsHandler.GetAllWorldObjects();
			// Indexes world objects by id for JsonableToInventory, with capacity set to the object
			// count plus 10; if two objects share an id, the first one in the list is kept.
			Dictionary<int, WorldObject> worldObjectsDico = new Dictionary<int, WorldObject>(10 + allWorldObjects.Count);
			foreach (WorldObject worldObject in allWorldObjects)
			{
				if (!worldObjectsDico.ContainsKey(worldObject.GetId()))
				{
					worldObjectsDico.Add(worldObject.GetId(), worldObject);
				}
			}
			
			foreach (var jsonableInventory in _jsonableInventories)
			{
				Inventory inventory = JsonablesHelper.JsonableToInventory(jsonableInventory, worldObjectsDico);
				inventories.Add(inventory);
			}
			
			InventoriesHandler.SetAllWorldInventories(inventories);
		}
		
		/// <summary>
		/// Messages whose stringId no longer matches any MessageData are dropped, and each kept
		/// message retains its saved read flag.
		/// </summary>
		private void LoadMessagesData(List<JsonableMessage> _jsonableMessages)
		{
			List<Message> receivedMessages = new List<Message>();
			MessagesHandler messageHandler = Managers.GetManager<MessagesHandler>();
		foreach (JsonableMessage message in _jsonableMessages)
			{
				MessageData messageData = messageHandler.GetMessageDataViaId(message.stringId);
				if (messageData != null)
				{
					receivedMessages.Add(new Message(messageData, message.isRead));
				}
			}
			messageHandler.SetReceivedMessages(receivedMessages);
		}
		
		/// <summary>
		/// Events whose stringId matches no StoryEventData are skipped, and the rest become the
		/// triggered list.
		/// </summary>
		private void LoadStoryEventsData(List<JsonableStoryEvent> _jsonableStoryEvents)
		{
			List<StoryEvent> storyEvents = new List<StoryEvent>();
			StoryEventsHandler storyEventsHandler = Managers.GetManager<StoryEventsHandler>();
		foreach (JsonableStoryEvent storyEvent in _jsonableStoryEvents)
			{
				StoryEventData nextStoryEventData = storyEventsHandler.GetStoryEventDataViaId(storyEvent.stringId);
				if (nextStoryEventData != null)
				{
					storyEvents.Add(new StoryEvent(nextStoryEventData));
				}
			}
			
			storyEventsHandler.SetTriggeredEvents(storyEvents);
		}
		
		private void LoadTerrainLayersData(List<JsonableTerrainLayer> _jsonableTerrainLayers)
		{
			TerrainVisualsHandler terrainVisualsHandler = Managers.GetManager<TerrainVisualsHandler>();
			// The saved layers are handed over as raw Jsonable entries, and their colours are
			// converted by the terrain handler.
			terrainVisualsHandler.StoreTerrainDataFromDb(_jsonableTerrainLayers);
		}
		
		/// <summary>
		/// A non-null argument sends the write to that file without changing saveFileName; with
		/// null, the current save file name is used.
		/// </summary>
		public void SaveWorldData(string _forceSaveFileName = null)
		{
			string saveFileNameToUse = _forceSaveFileName != null ? _forceSaveFileName : this.saveFileName;
			Performances.ExecutionTime(true, "");
			
			// Every part is gathered before anything is written, so JSONExport receives the whole
			// state in a single call.
			JsonableWorldState jsonableWorldState = SetAndGetWorldStateValues();
			JsonablePlayerState jsonablePlayerState = SetAndGetPlayerStateValues();
			JsonablePlayerStats jsonablePlayerStats = SetAndGetPlayerStatsValues();
			JsonableGameState jsonableGameState = GetGameSettingsValues();
			List<JsonableWorldObject> jsonableWorldObjects = SetAndGetWorldObjects();
			List<JsonableInventory> jsonableInventories = SetAndGetInventories();
			List<JsonableMessage> jsonableMessages = SetAndGetMessages();
			List<JsonableStoryEvent> jsonableStoryEvents = SetAndGetStoryEvents();
			List<JsonableTerrainLayer> jsonablesTerrainLayers = SetAndGetTerrainLayers();
			
			JSONExport.SaveToJson(
				saveFileNameToUse,
				jsonableWorldState, 
				jsonablePlayerState, 
				jsonablePlayerStats,
				jsonableGameState,
				jsonableWorldObjects,
				jsonableInventories,
				jsonableMessages,
				jsonableStoryEvents,
				jsonablesTerrainLayers
			);

			Performances.ExecutionTime(false, "TextfileSave");
		}

		/// <summary>
		/// Stores only the Oxygen, Heat, Pressure, Plants, Insects and Animals values plus the
		/// current and all-time token counts; the other unit types are not written here.
		/// </summary>
		private JsonableWorldState SetAndGetWorldStateValues()
		{
			WorldUnitsHandler worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
			return new JsonableWorldState(
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Oxygen).GetValue(),
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Heat).GetValue(),
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Pressure).GetValue(),
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Plants).GetValue(),
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Insects).GetValue(),
				worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Animals).GetValue(),
				TokensHandler.GetTokensNumber(),
				TokensHandler.GetAllTimeTokensNumber()
			);
		}
		
		/// <summary>
		/// Position and rotation come straight from the player's transform, and the unlocked groups
		/// are stored as the single string that GetGroupsStringIds produces.
		/// </summary>
		private JsonablePlayerState SetAndGetPlayerStateValues()
		{
			PlayerMainController playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
			PlayerGaugesHandler playerGaugesHandler = playerMainController.GetPlayerGaugesHandler();
			string unlockedStringIds = GroupsHandler.GetGroupsStringIds(GroupsHandler.GetUnlockedGroups());
			return new JsonablePlayerState(
				playerMainController.transform.position,
				playerMainController.transform.rotation,
				playerGaugesHandler.GetPlayerGaugeOxygen().GetValue(),
				playerGaugesHandler.GetPlayerGaugeThirst().GetValue(),
				playerGaugesHandler.GetPlayerGaugeHealth().GetValue(),
				unlockedStringIds
			);
		}

		private JsonablePlayerStats SetAndGetPlayerStatsValues()
		{
			return new JsonablePlayerStats(CraftManager.GetTotalCraftedObjects());
		}

		/// <summary>
		/// Returns the settings object the handler gives, without building a new Jsonable the way
		/// the other gatherers do.
		/// </summary>
		private JsonableGameState GetGameSettingsValues()
		{
			return Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings();
		}
		
		/// <summary>
		/// Saves only the list from GetWorldObjectsToSave, which is not necessarily every object
		/// that GetAllWorldObjects holds; the timer nests inside the one in SaveWorldData.
		/// </summary>
		private List<JsonableWorldObject> SetAndGetWorldObjects()
		{
			Performances.ExecutionTime(true, "");
			List<WorldObject> worldObjectsToSave = WorldObjectsHandler.GetWorldObjectsToSave();
			
			List<JsonableWorldObject> jsonableWorldObjects = new List<JsonableWorldObject>();
			foreach (WorldObject worldObjectToSave in worldObjectsToSave)
			{
				JsonableWorldObject jsonableWorldObject = JsonablesHelper.WorldObjectToJsonable(worldObjectToSave);

				jsonableWorldObjects.Add(jsonableWorldObject);
			}
			Performances.ExecutionTime(false, "WorldObject Save");

			return jsonableWorldObjects;
		}
		
		/// <summary>
		/// Unlike world objects, every registered inventory is written.
		/// </summary>
		private List<JsonableInventory> SetAndGetInventories()
		{
			Performances.ExecutionTime(true, "");
			List<Inventory> inventoriesToSave = InventoriesHandler.GetAllInventories();
			
			List<JsonableInventory> jsonableInventories = new List<JsonableInventory>();
			foreach (Inventory inventoryToSave in inventoriesToSave)
			{
				JsonableInventory jsonableInventory = JsonablesHelper.InventoryToJsonable(inventoryToSave);
				jsonableInventories.Add(jsonableInventory);
			}
			Performances.ExecutionTime(false, "Inventories Save");

			return jsonableInventories;
		}

		private List<JsonableMessage> SetAndGetMessages()
		{
			List<Message> receivedMessages = Managers.GetManager<MessagesHandler>().GetReceivedMessages();
			
			List<JsonableMessage> jsonableMessages = new List<JsonableMessage>();
			foreach (Message receivedMessage in receivedMessages)
			{
				// Keeps only the data's stringId and the read flag, which are the two values
				// LoadMessagesData needs to rebuild a Message.
				JsonableMessage jsonableMessage = new JsonableMessage(receivedMessage.GetMessageData().stringId, receivedMessage.GetIsRead());
				jsonableMessages.Add(jsonableMessage);
			}

			return jsonableMessages;
		}
		
		private List<JsonableStoryEvent> SetAndGetStoryEvents()
		{
			List<StoryEvent> triggeredStoriesEvents = Managers.GetManager<StoryEventsHandler>().GetTriggeredStoryEvents();
			
			List<JsonableStoryEvent> jsonableStoryEvents = new List<JsonableStoryEvent>();
			foreach (StoryEvent storyEvent in triggeredStoriesEvents)
			{
				// Keeps only the event data's id; no other state of a triggered event is saved.
				JsonableStoryEvent jsonableStoryEvent = new JsonableStoryEvent(storyEvent.GetStoryEventData().id);
				jsonableStoryEvents.Add(jsonableStoryEvent);
			}

			return jsonableStoryEvents;
		}
		
		private List<JsonableTerrainLayer> SetAndGetTerrainLayers()
		{
			List<TerrainLayerData> terrainLayersData = Managers.GetManager<TerrainVisualsHandler>().GetTerrainLayersData();
			
			List<JsonableTerrainLayer> jsonableTerrainLayers = new List<JsonableTerrainLayer>();
			foreach (TerrainLayerData terrainLayerData in terrainLayersData)
			{
				// Colours are turned into strings with DataTreatments.ColorToString, and the two
				// lerp values are stored alongside them.
				JsonableTerrainLayer jsonableTerrainLayer = new JsonableTerrainLayer(
					terrainLayerData.name,
					DataTreatments.ColorToString(terrainLayerData.colorBase),
					DataTreatments.ColorToString(terrainLayerData.colorCustom),
					terrainLayerData.GetColorBaseLerp(),
					terrainLayerData.GetColorCustomLerp()
				);
				jsonableTerrainLayers.Add(jsonableTerrainLayer);
			}

			return jsonableTerrainLayers;
		}
	}
}
