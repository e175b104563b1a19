/*
 * An editor-created asset for a buildable group. It holds the per-second generation of each world
 * unit, an optional next-tier group, a fixed-rotation flag, the group's build-menu category and
 * the world unit type named by worlUnitMultiplied.
 */
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "GroupDataConstructible", menuName = "Planet Crafter/GroupDataConstructible", order = 0)]
	public class GroupDataConstructible : GroupData
	{
		[Header("Generation per second")]
		public float unitGenerationOxygen;

		public float unitGenerationPressure;

		public float unitGenerationHeat;

		public float unitGenerationEnergy;

		public float unitGenerationPlants;

		public float unitGenerationInsects;

		public float unitGenerationAnimals;

		[Header("Construction")]
		public GroupData nextTierGroup;

		[Header("Construction")]
		public bool rotationFixed;

		[Header("Construction Ui")]
		public DataConfig.GroupCategory groupCategory;

		[Header("Multipliers Data")]
		public DataConfig.WorldUnitType worlUnitMultiplied;
	}
}
