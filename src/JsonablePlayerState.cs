/*
 * Player state as stored in a save. Position and rotation are kept as strings written by
 * DataTreatments and parsed back by the getters. The three gauges are plain floats, and unlocked
 * groups are a string that is resolved into Group objects on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	[Serializable]
	public class JsonablePlayerState
	{
		/// <summary>
		/// Unlike the other constructor, this one leaves the three gauges at 0, not 100.
		/// </summary>
		public JsonablePlayerState()
		{
			this.playerPosition = DataTreatments.Vector3ToString(Vector3.zero);
			this.playerRotation = DataTreatments.QuaternionToString(Quaternion.identity);
			this.unlockedGroups = "";
		}

		public JsonablePlayerState(Vector3 _playerPosition, Quaternion _playerRotation, float _playerGaugeOxygen = 100f, float _playerGaugeThirst = 100f, float _playerGaugeHealth = 100f, string _unlockedGroupString = "")
		{
			this.playerPosition = DataTreatments.Vector3ToString(_playerPosition);
			this.playerRotation = DataTreatments.QuaternionToString(_playerRotation);
			this.playerGaugeOxygen = _playerGaugeOxygen;
			this.playerGaugeThirst = _playerGaugeThirst;
			this.playerGaugeHealth = _playerGaugeHealth;
			this.unlockedGroups = _unlockedGroupString;
		}

		public Vector3 GetPlayerPosition()
		{
			return DataTreatments.StringToVector3(this.playerPosition);
		}

		public Quaternion GetPlayerRotation()
		{
			return DataTreatments.StringToQuaternion(this.playerRotation);
		}

		/// <summary>
		/// Builds a new list from the stored string on each call, so changes to the returned list
		/// are not saved back.
		/// </summary>
		public List<Group> GetUnlockedGroups()
		{
			return GroupsHandler.GetGroupsViaString(this.unlockedGroups);
		}

		public float GetPlayerGaugeOxygen()
		{
			return this.playerGaugeOxygen;
		}

		public float GetPlayerGaugeThirst()
		{
			return this.playerGaugeThirst;
		}

		public float GetPlayerGaugeHealth()
		{
			return this.playerGaugeHealth;
		}

		public string playerPosition;

		public string playerRotation;

		public string unlockedGroups;

		public float playerGaugeOxygen;

		public float playerGaugeThirst;

		public float playerGaugeHealth;
	}
}
