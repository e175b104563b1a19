/*
 * Holds the saved state of one game object: its group, id, transform, colour, text, linked
 * inventory and groups, panels, growth, setting and energy level. Construction copies the group's
 * base generation for each world unit type when the group is a GroupConstructible.
 * GetUnitGeneration scales that base by the current energy level and any accumulated multiplier.
 * An all-zero position, rotation and colour act as "unset" markers that GetIsPlaced and the colour
 * handling read. A GameObject reference can be attached, but this class only stores and returns
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	public class WorldObject
	{
		private int id = 0;

		private Group group;

		private Vector3 position = new Vector3(0f, 0f, 0f);

		/// <summary>
		/// An all-zero quaternion is not a valid rotation; together with the zero position it marks
		/// the object as not placed, as GetIsPlaced checks.
		/// </summary>
		private Quaternion rotation = new Quaternion(0f, 0f, 0f, 0f);
		/// <summary>
		/// Fully transparent black means no custom colour has been chosen.
		/// </summary>
		private Color color = new Color(0f, 0f, 0f, 0f);

		private string text = null;

		private List<Group> linkedGroups = null;
		private int linkedInventoryId = 0;

		private List<int> panelsId;

		private float growth = 0f;

		private GameObject worldGameObject;

		/// <summary>
		/// Base generation per unit type, either filled from the group for all seven types at once
		/// or overwritten through SetUnitGeneration; empty for groups that are not
		/// GroupConstructible.
		/// </summary>
		private Dictionary<DataConfig.WorldUnitType, float> unitsGenerations = new();

		/// <summary>
		/// Summed multipliers per unit type, each starting at 0, which GetUnitGeneration treats as
		/// no multiplier.
		/// </summary>
		private Dictionary<DataConfig.WorldUnitType, float> unitsMultiplier = new();

		/// <summary>
		/// Scales every generation value; it starts at 1 so a fresh object produces its full base
		/// output.
		/// </summary>
		private float energyLevel = 1f;

		private int setting;

		protected int wear;

		private bool dontSaveMe;

		/// <summary>
		/// Time.time value at which the object becomes locked in its inventory; 0 means no lock is
		/// pending.
		/// </summary>
		private float lockInInventoryTime;
		
		private bool isFromDb = false;
		
		#region init

		public WorldObject(int _id, Group _group, Vector3 _position, Quaternion _rotation, Color _color, string _text, List<Group> _linkedGroups, int _linkedInventoryId = 0, List<int> _panelsId = null, int _growth = 0, int _setting = 0)
		{
			this.id = _id;
			this.group = _group;
			this.position = _position;
			this.rotation = _rotation;
			this.color = _color;
			this.text = _text;
			this.linkedInventoryId = _linkedInventoryId;
			this.panelsId = _panelsId;
			this.growth = _growth;
			this.linkedGroups = _linkedGroups;
			this.setting = _setting;
			SetUnitsGeneration();
		}
		
		public WorldObject(int _id, Group _group)
		{
			id = _id;
			group = _group;
			SetUnitsGeneration();
		}

		/// <summary>
		/// Both dictionaries get all seven keys in the same call, which lets HasUnitGeneration test
		/// only the Oxygen key and lets GetUnitGeneration index the multiplier without a check.
		/// </summary>
		private void SetUnitsGeneration()
		{
			if (group is not GroupConstructible groupObjectConstructible)
			{
				return;
			}

			unitsGenerations[DataConfig.WorldUnitType.Oxygen] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Oxygen);
			unitsGenerations[DataConfig.WorldUnitType.Pressure] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Pressure);
			unitsGenerations[DataConfig.WorldUnitType.Heat] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Heat);
			unitsGenerations[DataConfig.WorldUnitType.Energy] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Energy);
			unitsGenerations[DataConfig.WorldUnitType.Plants] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Plants);
			unitsGenerations[DataConfig.WorldUnitType.Insects] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Insects);
			unitsGenerations[DataConfig.WorldUnitType.Animals] = groupObjectConstructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Animals);
			
			unitsMultiplier[DataConfig.WorldUnitType.Oxygen] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Pressure] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Heat] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Energy] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Plants] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Insects] = 0f;
			unitsMultiplier[DataConfig.WorldUnitType.Animals] = 0f;
		}
		
		#endregion

		#region getters

		public Group GetGroup()
		{
			return this.group;
		}

		public int GetId()
		{
			return this.id;
		}
		
		public Vector3 GetPosition()
		{
			return this.position;
		}

		public Quaternion GetRotation()
		{
			return this.rotation;
		}

		public Color GetColor()
		{
			return this.color;
		}
		public string GetText()
		{
			return this.text;
		}

		public List<int> GetPanelsId()
		{
			return this.panelsId;
		}
		public float GetGrowth()
		{
			return this.growth;
		}

		/// <summary>
		/// Both must differ from their zero markers; ResetPositionAndRotation restores those
		/// markers, so an object taken back reads as unplaced.
		/// </summary>
		public bool GetIsPlaced()
		{
			return position != new Vector3(0f, 0f, 0f) && rotation != new Quaternion(0f, 0f, 0f, 0f);
		}		
		
		public bool GetDontSaveMe()
		{
			return dontSaveMe;
		}
		
		public int GetLinkedInventoryId()
		{
			return linkedInventoryId;
		}
		
		/// <summary>
		/// Inventory ids are treated as positive, so 0 means no link.
		/// </summary>
		public bool HasLinkedInventory()
		{
			return linkedInventoryId > 0;
		}
		
		public float GetEnergy()
		{
			return energyLevel;
		}
		
		public bool GetIsFromDb()
		{
			return this.isFromDb;
		}

		public List<Group> GetLinkedGroups()
		{
			return this.linkedGroups;
		}

		public int GetSetting()
		{
			return setting;
		}

		public bool HasLinkedGroups()
		{
			return linkedGroups != null && linkedGroups.Count > 0;
		}

		public GameObject GetGameObject()
		{
			return worldGameObject;
		}
		
		/**
		 * Return unit generation for the world object depending on its set up
		 */
		public float GetUnitGeneration(DataConfig.WorldUnitType _worldUnitType)
		{
			// Example: base 2, energy 0.5 and multiplier 0 give 2 * 0.5 * 1 = 1; with multiplier 3
			// the result is 3. Unit types that were never filled return 0.
			if (unitsGenerations.ContainsKey(_worldUnitType))
			{
				return unitsGenerations[_worldUnitType] * energyLevel * (unitsMultiplier[_worldUnitType] == 0
					       ? 1
					       : unitsMultiplier[_worldUnitType]);
			}
			return 0;
		}

		public float GetUnitMultiplier(DataConfig.WorldUnitType _worldUnitType)
		{
			if (unitsMultiplier.ContainsKey(_worldUnitType))
			{
				return unitsMultiplier[_worldUnitType];
			}
			return 0;
		}

		/// <summary>
		/// True only once the deadline has been reached and a deadline exists.
		/// </summary>
		public bool GetIsLockedInInventory()
		{
			return Time.time >= lockInInventoryTime && lockInInventoryTime != 0;
		}
		
		/// <summary>
		/// Fraction of the lock countdown elapsed. If the deadline was set
		/// GameConfig.timeBeforeLockInInventory seconds ahead, say 10, then 5 seconds before it the
		/// stage is 1 - 5/10 = 0.5. It keeps rising past 1 after the deadline and is 0 when no lock
		/// is set.
		/// </summary>
		public float GetLockStage()
		{
			return lockInInventoryTime == 0 ? 0 : 1 - ((lockInInventoryTime - Time.time) / GameConfig.timeBeforeLockInInventory);
		}

		/// <summary>
		/// A missing Oxygen key means SetUnitsGeneration never filled the dictionary, so the other
		/// keys are not read.
		/// </summary>
		public bool HasUnitGeneration()
		{
			if (!unitsGenerations.ContainsKey(DataConfig.WorldUnitType.Oxygen))
			{
				return false;
			}
			return unitsGenerations[DataConfig.WorldUnitType.Oxygen] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Pressure] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Heat] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Energy] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Plants] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Insects] != 0f
			       || unitsGenerations[DataConfig.WorldUnitType.Animals] != 0f;
		}
		#endregion
		
		
		#region setters

		public void SetPanelsId(List<int> _panelsId)
		{
			panelsId = _panelsId;
		}
		
		public void SetDontSaveMe(bool _dontSaveMe)
		{
			dontSaveMe = _dontSaveMe;
		}
		
		public void SetLinkedInventoryId(int _inventoryId)
		{
			linkedInventoryId = _inventoryId;
		}
		
		
		public void SetLockInInventoryTime(float _lockInInventoryTime)
		{
			lockInInventoryTime = _lockInInventoryTime;
		}
		
		public void SetColor(Color _color)
		{
			color = _color;
		}
		
		public void SetText(string _text)
		{
			text = _text;
		}
		
		public void SetGrowth(float _growth)
		{
			growth = _growth;
		}
		
		public void SetEnergy(float _energyLevel)
		{
			energyLevel = _energyLevel;
		}
		
		public void SetIsFromDb(bool _isFromDb)
		{
			this.isFromDb = _isFromDb;
		}

		public void SetLinkedGroups(List<Group> _groups)
		{
			linkedGroups = _groups;
		}

		public void SetSetting(int _setting)
		{
			setting = _setting;
		}

		public void SetGameObject(GameObject _gameObject)
		{
			worldGameObject = _gameObject;
		}

		public void SetPositionAndRotation(Vector3 _position, Quaternion _rotation)
		{
			position = _position;
			rotation = _rotation;
		}

		public void ResetPositionAndRotation()
		{
			position = new Vector3(0f, 0f, 0f);
			rotation = new Quaternion(0f, 0f, 0f, 0f);
		}

		/// <summary>
		/// Overrides only the base value; the energy level and multiplier still apply when it is
		/// read through GetUnitGeneration.
		/// </summary>
		public void SetUnitGeneration(DataConfig.WorldUnitType _worldUnitType, float _worldUnitGenerationValue)
		{
			unitsGenerations[_worldUnitType] = _worldUnitGenerationValue;
		}

		/// <summary>
		/// Restores the group's base value; the group must be a GroupConstructible or the cast
		/// throws.
		/// </summary>
		public void ResetUnitGeneration(DataConfig.WorldUnitType _worldUnitType)
		{
			unitsGenerations[_worldUnitType] = ((GroupConstructible)group).GetGroupUnitGeneration(_worldUnitType);
		}

		/// <summary>
		/// Multipliers add up, so calls with 0.5 and then 1 leave 1.5. The key must already exist,
		/// which holds only for objects whose group is a GroupConstructible.
		/// </summary>
		public void AddUnitGenerationMultiplier(DataConfig.WorldUnitType _worldUnitType, float _multiplier)
		{
			unitsMultiplier[_worldUnitType] += _multiplier;
		}
		
		#endregion
	}
}
