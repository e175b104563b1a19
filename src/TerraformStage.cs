/*
 * Asset for one terraform stage: an id, the world unit it measures, its start value and an icon,
 * all set in the inspector. Story events and the prologue alert compare world unit values against
 * the start value.
 */
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "TerraformStage", menuName = "Planet Crafter/TerraformStage")]
	public class TerraformStage : ScriptableObject
	{
		[SerializeField]
		private string id;
		[SerializeField]
		private DataConfig.WorldUnitType unitType;
		[SerializeField]
		private float startValue;
		[SerializeField]
		private Sprite icon;

		public string GetTerraId()
		{
			return id;
		}
		public float GetStageStartValue()
		{
			return startValue;
		}
		public Sprite GetStageImage()
		{
			return icon;
		}
		public DataConfig.WorldUnitType GetWorldUnitType()
		{
			return unitType;
		}
	}

}
