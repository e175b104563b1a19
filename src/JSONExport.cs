/*
 * Reads and writes a whole save as one text file under the persistent data path. The file holds
 * nine JSON chunks separated by '@': world state, player state, world objects, inventories, player
 * stats, messages, story events, game state and terrain layers, in that order. Each list chunk
 * holds one JSON object per entry, separated by '|'. SaveToJson and CreateNewSaveFile build those
 * chunks and pass them to SaveStringsInFile. LoadFromJson splits them back into the static fields,
 * which the Get...Data methods then hand out. Those getters only return loaded data after a
 * LoadFromJson call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SpaceCraft
{
	[Serializable]
	public static class JSONExport
	{
		/// <summary>
		/// Shared state filled by LoadFromJson and read through the getters. Each getter returns
		/// the stored object itself, so callers share the same instances.
		/// </summary>
		private static JsonableWorldState worldState;

		private static JsonablePlayerState playerState;

		private static JsonablePlayerStats playerStats;

		private static JsonableGameState gameState;

		private static List<JsonableWorldObject> worldObjects;

		private static List<JsonableInventory> inventories;

		private static List<JsonableMessage> messages;

		private static List<JsonableStoryEvent> storyEvents;

		private static List<JsonableTerrainLayer> terrainLayers;

		public static void SaveToJson(string _saveFileName, JsonableWorldState _worldState, JsonablePlayerState _playerState, JsonablePlayerStats _playerStats, JsonableGameState _gameSate, List<JsonableWorldObject> _worldObjects, List<JsonableInventory> _inventories, List<JsonableMessage> _messages, List<JsonableStoryEvent> _storyEvents, List<JsonableTerrainLayer> _terrainLayers)
		{
			string worldStateJson = JsonUtility.ToJson(_worldState);
			string playerStateJson = JsonUtility.ToJson(_playerState);
			string playerStatsJson = JsonUtility.ToJson(_playerStats);
			string gameStateJson = JsonUtility.ToJson(_gameSate);
			string worldObjectsJson = JSONExport.GetListForExport<JsonableWorldObject>(_worldObjects);
			string inventoriesJson = JSONExport.GetListForExport<JsonableInventory>(_inventories);
			string messagesJson = JSONExport.GetListForExport<JsonableMessage>(_messages);
			string storyEventsJson = JSONExport.GetListForExport<JsonableStoryEvent>(_storyEvents);
			string terrainLayersJson = JSONExport.GetListForExport<JsonableTerrainLayer>(_terrainLayers);
			// The chunk order here is the file layout that LoadFromJson reads by index. Player
			// stats sit at index 4, after inventories, not next to player state, so both methods
			// must change together.
			List<string> saveStrings = new List<string>
			{
				worldStateJson,
				playerStateJson,
				worldObjectsJson,
				inventoriesJson,
				playerStatsJson,
				messagesJson,
				storyEventsJson,
				gameStateJson,
				terrainLayersJson
			};
			JSONExport.SaveStringsInFile(_saveFileName, saveStrings);
		}

		/// <summary>
		/// Returns true only if every chunk it needs was parsed. Any exception, such as a missing
		/// file, fewer than five chunks, or an unknown enum label, is caught and gives false. On
		/// failure, the static fields keep whatever had been parsed before the error.
		/// </summary>
		public static bool LoadFromJson(string _saveFileName)
		{
			bool result;
			try
			{
				string worldStateSaveFilePath = JSONExport.GetWorldStateSaveFilePath(_saveFileName);
				// Fresh objects on each load, so data from an earlier save never carries over.
				JSONExport.worldState = new JsonableWorldState();
				JSONExport.playerState = new JsonablePlayerState();
				JSONExport.playerStats = new JsonablePlayerStats();
				JSONExport.gameState = new JsonableGameState();
				JSONExport.worldObjects = new List<JsonableWorldObject>();
				JSONExport.inventories = new List<JsonableInventory>();
				JSONExport.messages = new List<JsonableMessage>();
				JSONExport.storyEvents = new List<JsonableStoryEvent>();
				JSONExport.terrainLayers = new List<JsonableTerrainLayer>();
				// Removing the '\r' and '\n' that SaveStringsInFile adds leaves
				// "chunk0@chunk1@...@chunk8@". The trailing '@' yields one extra empty element, so
				// a full save splits into ten entries.
				string[] chunks = File.ReadAllText(worldStateSaveFilePath).Replace("\n", "").Replace("\r", "").Split(JSONExport.chunckDelimiter, StringSplitOptions.None);
				// Renames the field in the text so that saves which still use "unitBiomassLevel"
				// fill unitPlantsLevel. The world objects chunk below gets the same treatment for
				// its multiplier name.
				JsonUtility.FromJsonOverwrite(chunks[0].Replace("unitBiomassLevel", "unitPlantsLevel"), JSONExport.worldState);
				JsonUtility.FromJsonOverwrite(chunks[1], JSONExport.playerState);
				JsonUtility.FromJsonOverwrite(chunks[4], JSONExport.playerStats);
				JSONExport.ParseStringAndAddJsonablesToList<JsonableWorldObject>(chunks[2].Replace("SpaceMultiplierBiomass", "SpaceMultiplierPlants"), ref JSONExport.worldObjects);
				JSONExport.ParseStringAndAddJsonablesToList<JsonableInventory>(chunks[3], ref JSONExport.inventories);
				// Chunks 5 to 8 are optional. A file with fewer chunks leaves those lists empty,
				// and it leaves the game state as a new object.
				if (chunks.Length > 5)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableMessage>(chunks[5], ref JSONExport.messages);
				}
				if (chunks.Length > 6)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableStoryEvent>(chunks[6], ref JSONExport.storyEvents);
				}
				if (chunks.Length > 7)
				{
					JsonUtility.FromJsonOverwrite(chunks[7], JSONExport.gameState);
					// Order matters here. ConvertOldFormatToNew fills any missing labels first,
					// because ConvertStringsToEnum parses them with Enum.Parse, which throws on a
					// null label.
					JSONExport.gameState.ConvertOldFormatToNew();
					JSONExport.gameState.ConvertStringsToEnum();
				}
				if (chunks.Length > 8)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableTerrainLayer>(chunks[8], ref JSONExport.terrainLayers);
				}
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public static JsonableWorldState GetWorldStateData()
		{
			return JSONExport.worldState;
		}

		public static JsonablePlayerState GetPlayerStateData()
		{
			return JSONExport.playerState;
		}

		public static JsonablePlayerStats GetPlayerStatsData()
		{
			return JSONExport.playerStats;
		}

		public static JsonableGameState GetGameStateData()
		{
			return JSONExport.gameState;
		}

		public static List<JsonableWorldObject> GetWorldObjectsData()
		{
			return JSONExport.worldObjects;
		}

		public static List<JsonableInventory> GetInventoriesData()
		{
			return JSONExport.inventories;
		}

		public static List<JsonableMessage> GetMessagesData()
		{
			return JSONExport.messages;
		}

		public static List<JsonableStoryEvent> GetStoryEventsData()
		{
			return JSONExport.storyEvents;
		}

		public static List<JsonableTerrainLayer> GetTerrainLayersData()
		{
			return JSONExport.terrainLayers;
		}

		/// <summary>
		/// Writes a starting save in the same nine-chunk layout. It has default world state and
		/// stats, the given settings, two empty inventories, one escape pod placed at the chosen
		/// spawn point, and a player at that same point.
		/// </summary>
		public static void CreateNewSaveFile(string _saveFileName, JsonableGameState _gameSettings)
		{
			string worldStateJson = JsonUtility.ToJson(new JsonableWorldState());
			string playerStatsJson = JsonUtility.ToJson(new JsonablePlayerStats());
			// The enum fields are stripped from the text by CleanSaveStringOfVariables, so only
			// these labels survive in the file. This call also changes the caller's object.
			_gameSettings.ConvertEnumToStrings();
			string gameSettingsJson = JsonUtility.ToJson(_gameSettings);
			List<JsonableInventory> jsonableInventories = new List<JsonableInventory>();
			// Inventories 1 and 2 take their sizes from GameConfig's player inventory and
			// equipment sizes. The empty logistics values and zero priority are later removed from
			// the text.
			jsonableInventories.Add(new JsonableInventory(1, "", GameConfig.startPlayerInventorySize, "", "", 0));
			jsonableInventories.Add(new JsonableInventory(2, "", GameConfig.startPlayerEquipmentSize, "", "", 0));
			List<JsonableWorldObject> jsonableWorldObjects = new List<JsonableWorldObject>();
			WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(GroupsHandler.GetGroupViaId(GameConfig.groupIdForEscapePod), 0, null);
			PositionAndRotation positionDepedingOnSpawnSetting = SpawnLocationHandler.GetPositionDepedingOnSpawnSetting(_gameSettings.GetStartLocation());
			worldObject.SetPositionAndRotation(positionDepedingOnSpawnSetting.position, positionDepedingOnSpawnSetting.rotation);
			jsonableWorldObjects.Add(JsonablesHelper.WorldObjectToJsonable(worldObject));
			List<JsonableMessage> jsonableMessages = new List<JsonableMessage>();
			List<JsonableStoryEvent> jsonableStoryEvents = new List<JsonableStoryEvent>();
			List<JsonableTerrainLayer> jsonableTerrainLayers = new List<JsonableTerrainLayer>();
			// The player starts at the pod's position, with identity rotation rather than the
			// pod's rotation, and with oxygen, thirst and health all at 100.
			string playerStateJson = JsonUtility.ToJson(new JsonablePlayerState(positionDepedingOnSpawnSetting.position, Quaternion.identity, 100f, 100f, 100f, ""));
			string worldObjectsJson = JSONExport.GetListForExport<JsonableWorldObject>(jsonableWorldObjects);
			string inventoriesJson = JSONExport.GetListForExport<JsonableInventory>(jsonableInventories);
			string messagesJson = JSONExport.GetListForExport<JsonableMessage>(jsonableMessages);
			string storyEventsJson = JSONExport.GetListForExport<JsonableStoryEvent>(jsonableStoryEvents);
			string terrainLayersJson = JSONExport.GetListForExport<JsonableTerrainLayer>(jsonableTerrainLayers);
			List<string> saveStrings = new List<string>
			{
				worldStateJson,
				playerStateJson,
				worldObjectsJson,
				inventoriesJson,
				playerStatsJson,
				messagesJson,
				storyEventsJson,
				gameSettingsJson,
				terrainLayersJson
			};
			JSONExport.SaveStringsInFile(_saveFileName, saveStrings);
		}

		/// <summary>
		/// For example, the name "slot1" gives "&lt;persistentDataPath&gt;/slot1.json".
		/// </summary>
		private static string GetWorldStateSaveFilePath(string _saveFileName)
		{
			return string.Format("{0}/{1}.json", Application.persistentDataPath, _saveFileName);
		}

		/// <summary>
		/// An empty list gives "". Otherwise each entry is followed by '|' and the final '|' is
		/// removed, so two entries give "{a}|{b}".
		/// </summary>
		private static string GetListForExport<T>(List<T> list)
		{
			if (list.Count == 0)
			{
				return "";
			}
			StringBuilder stringBuilder = new StringBuilder(32768);
			foreach (T t in list)
			{
				stringBuilder.Append(JsonUtility.ToJson(t)).Append(JSONExport.listDelimiter.ToString());
			}
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Adds to the list that is passed in rather than replacing it. Empty pieces are skipped,
		/// so an empty chunk adds nothing.
		/// </summary>
		private static void ParseStringAndAddJsonablesToList<T>(string listString, ref List<T> listToStore)
		{
			string[] entries = listString.Split(JSONExport.listDelimiter, StringSplitOptions.None);
			for (int i = 0; i < entries.Length; i++)
			{
				if (!(entries[i] == ""))
				{
					listToStore.Add(JsonUtility.FromJson<T>(entries[i]));
				}
			}
		}

		/// <summary>
		/// SaveToJson passes the game state as it stands. Its enum fields are removed below and
		/// LoadFromJson rebuilds them from the string labels, so those labels must be current
		/// before saving.
		/// </summary>
		private static void SaveStringsInFile(string _saveFileName, List<string> _saveStrings)
		{
			string fileContent = "";
			foreach (string chunk in _saveStrings)
			{
				// Each chunk becomes "\r" + chunk + "\r@", with "\n" after every '|'. For example,
				// "A" and "B|C" give "\rA\r@\rB|\nC\r@". LoadFromJson strips these line breaks
				// again.
				fileContent = fileContent + "\r" + chunk.Replace(JSONExport.listDelimiter.ToString(), JSONExport.listDelimiter.ToString() + "\n") + "\r" + JSONExport.chunckDelimiter.ToString();
			}
			Debug.Log("Saving in : " + JSONExport.GetWorldStateSaveFilePath(_saveFileName));
			// Drops inventory logistics fields that hold empty strings and zero priority, and
			// world-object settings of 0, so such entries are written without them.
			fileContent = fileContent.Replace(",\"demandGrps\":\"\",\"supplyGrps\":\"\",\"priority\":0", "");
			fileContent = fileContent.Replace(",\"set\":0", "");
			fileContent = new JsonableGameState().CleanSaveStringOfVariables(fileContent);
			File.WriteAllText(JSONExport.GetWorldStateSaveFilePath(_saveFileName), fileContent);
		}

		public static void DeleteSaveFile(string _saveFileName)
		{
			string worldStateSaveFilePath = JSONExport.GetWorldStateSaveFilePath(_saveFileName);
			if (File.Exists(worldStateSaveFilePath))
			{
				File.Delete(worldStateSaveFilePath);
			}
		}

		/// <summary>
		/// Replaces both delimiter characters with spaces. Text stored in a save can then never
		/// split a chunk or a list entry when it is read back.
		/// </summary>
		public static string CleanStringForInsertInJson(string _originalString)
		{
			_originalString = _originalString.Replace(JSONExport.listDelimiter, ' ');
			_originalString = _originalString.Replace(JSONExport.chunckDelimiter, ' ');
			return _originalString;
		}

		/// <summary>
		/// Both delimiters must stay out of any JSON text written; CleanStringForInsertInJson
		/// exists for that.
		/// </summary>
		private static char chunckDelimiter = '@';

		private static char listDelimiter = '|';
	}
}
