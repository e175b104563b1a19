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
			string text = JsonUtility.ToJson(_worldState);
			string text2 = JsonUtility.ToJson(_playerState);
			string text3 = JsonUtility.ToJson(_playerStats);
			string text4 = JsonUtility.ToJson(_gameSate);
			string listForExport = JSONExport.GetListForExport<JsonableWorldObject>(_worldObjects);
			string listForExport2 = JSONExport.GetListForExport<JsonableInventory>(_inventories);
			string listForExport3 = JSONExport.GetListForExport<JsonableMessage>(_messages);
			string listForExport4 = JSONExport.GetListForExport<JsonableStoryEvent>(_storyEvents);
			string listForExport5 = JSONExport.GetListForExport<JsonableTerrainLayer>(_terrainLayers);
			string text5 = _saveFileName;
			List<string> saveStrings = new List<string>
			{
				text,
				text2,
				listForExport,
				listForExport2,
				text3,
				listForExport3,
				listForExport4,
				text4,
				listForExport5
			};
			JSONExport.SaveStringsInFile(text5, saveStrings);
		}

		public static bool LoadFromJson(string _saveFileName)
		{
			bool result;
			try
			{
				string worldStateSaveFilePath = JSONExport.GetWorldStateSaveFilePath(_saveFileName);
				JSONExport.worldState = new JsonableWorldState();
				JSONExport.playerState = new JsonablePlayerState();
				JSONExport.playerStats = new JsonablePlayerStats();
				JSONExport.gameState = new JsonableGameState();
				JSONExport.worldObjects = new List<JsonableWorldObject>();
				JSONExport.inventories = new List<JsonableInventory>();
				JSONExport.messages = new List<JsonableMessage>();
				JSONExport.storyEvents = new List<JsonableStoryEvent>();
				JSONExport.terrainLayers = new List<JsonableTerrainLayer>();
				// Line breaks added on save are dropped before splitting on the chunk delimiter.
				// Any text that still holds '@' would shift every chunk after it.
				string[] array = File.ReadAllText(worldStateSaveFilePath).Replace("\n", "").Replace("\r", "").Split(JSONExport.chunckDelimiter, StringSplitOptions.None);
				// Older saves named the plants level unitBiomassLevel; the rename lets JsonUtility
				// fill the current field.
				JsonUtility.FromJsonOverwrite(array[0].Replace("unitBiomassLevel", "unitPlantsLevel"), JSONExport.worldState);
				JsonUtility.FromJsonOverwrite(array[1], JSONExport.playerState);
				// The chunk order is fixed by the save list: 0 world, 1 player, 2 objects, 3
				// inventories, 4 stats, 5 messages, 6 story events, 7 game state, 8 terrain.
				// Chunks 0 to 4 are required, and a shorter file throws and returns false.
				JsonUtility.FromJsonOverwrite(array[4], JSONExport.playerStats);
				JSONExport.ParseStringAndAddJsonablesToList<JsonableWorldObject>(array[2].Replace("SpaceMultiplierBiomass", "SpaceMultiplierPlants"), ref JSONExport.worldObjects);
				JSONExport.ParseStringAndAddJsonablesToList<JsonableInventory>(array[3], ref JSONExport.inventories);
				// Chunks 5 to 8 are optional so older, shorter files still load and leave those
				// lists empty.
				if (array.Length > 5)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableMessage>(array[5], ref JSONExport.messages);
				}
				if (array.Length > 6)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableStoryEvent>(array[6], ref JSONExport.storyEvents);
				}
				if (array.Length > 7)
				{
					JsonUtility.FromJsonOverwrite(array[7], JSONExport.gameState);
					// When no game state chunk exists, gameState keeps its defaults and the labels
					// are never converted.
					JSONExport.gameState.ConvertOldFormatToNew();
					JSONExport.gameState.ConvertStringsToEnum();
				}
				if (array.Length > 8)
				{
					JSONExport.ParseStringAndAddJsonablesToList<JsonableTerrainLayer>(array[8], ref JSONExport.terrainLayers);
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

		public static void CreateNewSaveFile(string _saveFileName, JsonableGameState _gameSettings)
		{
			string worldStateJson = JsonUtility.ToJson(new JsonableWorldState());
			string playerStatsJson = JsonUtility.ToJson(new JsonablePlayerStats());
			// The enums are copied into the label strings first because only the strings survive
			// CleanSaveStringOfVariables.
			_gameSettings.ConvertEnumToStrings();
			string text = JsonUtility.ToJson(_gameSettings);
			List<JsonableInventory> list = new List<JsonableInventory>();
			// Inventory ids 1 and 2 are the player's inventory and equipment at their starting
			// sizes.
			list.Add(new JsonableInventory(1, "", GameConfig.startPlayerInventorySize, "", "", 0));
			list.Add(new JsonableInventory(2, "", GameConfig.startPlayerEquipmentSize, "", "", 0));
			List<JsonableWorldObject> list2 = new List<JsonableWorldObject>();
			WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(GroupsHandler.GetGroupViaId(GameConfig.groupIdForEscapePod), 0, null);
			PositionAndRotation positionDepedingOnSpawnSetting = SpawnLocationHandler.GetPositionDepedingOnSpawnSetting(_gameSettings.GetStartLocation());
			worldObject.SetPositionAndRotation(positionDepedingOnSpawnSetting.position, positionDepedingOnSpawnSetting.rotation);
			list2.Add(JsonablesHelper.WorldObjectToJsonable(worldObject));
			List<JsonableMessage> list3 = new List<JsonableMessage>();
			List<JsonableStoryEvent> list4 = new List<JsonableStoryEvent>();
			List<JsonableTerrainLayer> list5 = new List<JsonableTerrainLayer>();
			// The player starts at the pod position but with an identity rotation, not the pod's
			// rotation.
			string text2 = JsonUtility.ToJson(new JsonablePlayerState(positionDepedingOnSpawnSetting.position, Quaternion.identity, 100f, 100f, 100f, ""));
			string listForExport = JSONExport.GetListForExport<JsonableWorldObject>(list2);
			string listForExport2 = JSONExport.GetListForExport<JsonableInventory>(list);
			string listForExport3 = JSONExport.GetListForExport<JsonableMessage>(list3);
			string listForExport4 = JSONExport.GetListForExport<JsonableStoryEvent>(list4);
			string listForExport5 = JSONExport.GetListForExport<JsonableTerrainLayer>(list5);
			string text3 = _saveFileName;
			// This order must match the chunk indices read in LoadFromJson.
			List<string> saveStrings = new List<string>
			{
				worldStateJson,
				text2,
				listForExport,
				listForExport2,
				playerStatsJson,
				listForExport3,
				listForExport4,
				text,
				listForExport5
			};
			JSONExport.SaveStringsInFile(text3, saveStrings);
		}

		private static string GetWorldStateSaveFilePath(string _saveFileName)
		{
			return string.Format("{0}/{1}.json", Application.persistentDataPath, _saveFileName);
		}

		private static string GetListForExport<T>(List<T> list)
		{
			// An empty list becomes an empty chunk, which the parser skips.
			if (list.Count == 0)
			{
				return "";
			}
			StringBuilder stringBuilder = new StringBuilder(32768);
			foreach (T t in list)
			{
				stringBuilder.Append(JsonUtility.ToJson(t)).Append(JSONExport.listDelimiter.ToString());
			}
			// This drops the trailing list delimiter.
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			return stringBuilder.ToString();
		}

		private static void ParseStringAndAddJsonablesToList<T>(string listString, ref List<T> listToStore)
		{
			string[] array = listString.Split(JSONExport.listDelimiter, StringSplitOptions.None);
			for (int i = 0; i < array.Length; i++)
			{
				// Empty entries are skipped so an empty chunk yields no elements.
				if (!(array[i] == ""))
				{
					listToStore.Add(JsonUtility.FromJson<T>(array[i]));
				}
			}
		}

		private static void SaveStringsInFile(string _saveFileName, List<string> _saveStrings)
		{
			string text = "";
			foreach (string text2 in _saveStrings)
			{
				// Each chunk is wrapped in '\r' and gets a newline after every '|' to make the
				// file readable; LoadFromJson removes both. Every chunk, the last included, ends
				// with '@'.
				string str = "\r" + text2.Replace(JSONExport.listDelimiter.ToString(), JSONExport.listDelimiter.ToString() + "\n") + "\r";
				text = text + str + JSONExport.chunckDelimiter.ToString();
			}
			Debug.Log("Saving in : " + JSONExport.GetWorldStateSaveFilePath(_saveFileName));
			// Default logistics values and a zero setting are dropped to shrink the file. On load,
			// JsonUtility leaves those fields at their defaults: empty or null strings and 0.
			text = text.Replace(",\"demandGrps\":\"\",\"supplyGrps\":\"\",\"priority\":0", "");
			text = text.Replace(",\"set\":0", "");
			text = new JsonableGameState().CleanSaveStringOfVariables(text);
			File.WriteAllText(JSONExport.GetWorldStateSaveFilePath(_saveFileName), text);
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
		/// Both delimiters become spaces so user text cannot split a chunk or a list entry.
		/// </summary>
		public static string CleanStringForInsertInJson(string _originalString)
		{
			_originalString = _originalString.Replace(JSONExport.listDelimiter, ' ');
			_originalString = _originalString.Replace(JSONExport.chunckDelimiter, ' ');
			return _originalString;
		}

		private static char chunckDelimiter = '@';

		private static char listDelimiter = '|';
	}
}
