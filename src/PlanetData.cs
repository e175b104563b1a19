/*
 * Editor-created asset naming a planet and its scene, with its meteo events and loot stages.
 * PlanetLoader matches the id and passes the meteo events to MeteoHandler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "PlanetData", menuName = "Planet Crafter/PlanetData")]
	public class PlanetData : ScriptableObject
	{
		public string id;
		public string sceneName;
		[Tooltip("Meteo events for this planet")]
		public List<MeteoEventData> meteoEvents;
		[Tooltip("Loot stages for this planet")]
		public List<InventoryLootStage> lootTerraStages;

		public string GetPlanetId()
		{
			return id;
		}

		public string GetPlanetSceneName()
		{
			return sceneName;
		}

		public List<MeteoEventData> GetPlanetMeteoEvents()
		{
			return meteoEvents;
		}

		public List<InventoryLootStage> GetPlanetLootStages()
		{
			return lootTerraStages;
		}
	}
}
