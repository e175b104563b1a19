/*
 * An editor-created asset describing an item group. It holds one shared int value whose meaning
 * depends on the item kind, where the item can be crafted, how it is equipped or used, and its
 * category and subcategory. It also holds a linked growable group and a group it unlocks, an
 * effect on the player and a spawn chance. The rest are flags for destruction, recycling and drone
 * pickup, a logistics display mode, and percentage multipliers on machine production for each
 * world unit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "GroupDataItem", menuName = "Planet Crafter/GroupDataItem", order = 0)]
	public class GroupDataItem : GroupData
	{
		[Tooltip("Consumables : number added to gauge value | tokens : tokens value | Mine speed : X% | Jetpack : speed multiplier (/100) | Multitool light: Tier (1 or 2) | Fuse Production multiplier (/100) ")]
		public int value;

		/// <summary>
		/// A list, so one item can be craftable in several places at once.
		/// </summary>
		public List<DataConfig.CraftableIn> craftableInList;

		public DataConfig.EquipableType equipableType;

		public DataConfig.UsableType usableType;

		public DataConfig.ItemCategory itemCategory;

		public DataConfig.ItemSubCategory itemSubCategory;

		public GroupDataItem growableGroup;

		[Tooltip("This will unlock a recipe via blueprints screen")]
		public GroupData unlocksGroup;

		public EffectOnPlayer effectOnPlayer;

		[Tooltip("Percentage chance to spawn (X on 100) (/!\\ 0 = 100% chances)")]
		public float chanceToSpawn;

		[Tooltip("Those items cant be dropped / deleted")]
		public bool cantBeDestroyed;

		[Tooltip("Those items cant be recylced")]
		public bool cantBeRecycled;

		[Tooltip("Those items can be harvested by drones if present in world (not inventories)")]
		public bool canBePickedUpFromWorldByDrones;

		[Tooltip("Group visibility in logistics")]
		public DataConfig.LogisticDisplayType displayInLogisticType;

		/// <summary>
		/// These are the same seven world units as the generation fields of GroupDataConstructible,
		/// energy included.
		/// </summary>
		[Header("Multipliers")]
		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierOxygen;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierPressure;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierHeat;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierEnergy;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierPlants;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierInsects;

		[Tooltip("X% for modifications of machine production")]
		public float unitMultiplierAnimals;
	}
}
