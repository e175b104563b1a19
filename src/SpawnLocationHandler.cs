/*
 * Picks a random escape pod position and rotation from the location list that matches the start
 * location setting.
 */
namespace SpaceCraft
{
	using System.Collections.Generic;
	using UnityEngine;

	public static class SpawnLocationHandler
	{
		public static PositionAndRotation GetPositionDepedingOnSpawnSetting(DataConfig.GameSettingStartLocation _spawnSetting)
		{
			// This new list is filled only by the Anywhere branch. Every other branch replaces it
			// with a GameConfig list itself.
			List<PositionAndRotation> _availableSpawnLocations = new List<PositionAndRotation>();
			if(_spawnSetting == DataConfig.GameSettingStartLocation.Standard)
			{
				_availableSpawnLocations = GameConfig.positionsForEscapePod;
			}
			else if (_spawnSetting == DataConfig.GameSettingStartLocation.Anywhere)
			{
				// Anywhere pools the first entry of four regional lists with every random-others
				// entry, so each region weighs one slot. Waterfall positions are not included.
				_availableSpawnLocations.Add(GameConfig.positionsForEscapePod[0]);
				_availableSpawnLocations.Add(GameConfig.positionsForEscapePodRift[0]);
				_availableSpawnLocations.Add(GameConfig.positionsForEscapePodSandFalls[0]);
				_availableSpawnLocations.Add(GameConfig.positionsForEscapePodCrater[0]);
				_availableSpawnLocations.AddRange(GameConfig.positionsForEscapePodRandomOthers);
			}
            else if (_spawnSetting == DataConfig.GameSettingStartLocation.GrandRift)
            {
				_availableSpawnLocations = GameConfig.positionsForEscapePodRift;
			}
			else if (_spawnSetting == DataConfig.GameSettingStartLocation.SandFalls)
			{
				_availableSpawnLocations = GameConfig.positionsForEscapePodSandFalls;
			}
			else if (_spawnSetting == DataConfig.GameSettingStartLocation.Crater)
			{
				_availableSpawnLocations = GameConfig.positionsForEscapePodCrater;
			}
            else if(_spawnSetting == DataConfig.GameSettingStartLocation.Waterfall)
			{
				_availableSpawnLocations = GameConfig.positionsForEscapePodWaterfall;
			}
			else
			{
				// Any unrecognized setting falls back to the standard positions.
				_availableSpawnLocations = GameConfig.positionsForEscapePod;
			}

			// Integer Random.Range excludes the maximum, so for a list of 5 the index is 0 to 4.
			// An empty list yields index 0 and the lookup throws.
			int _randomNumber = Random.Range(0, _availableSpawnLocations.Count);
			return _availableSpawnLocations[_randomNumber];
		}
	}
}
