/*
 * Terraforming progress as stored in a save: levels for oxygen, heat, pressure, plants, insects
 * and animals, plus current and all-time terra tokens. Both constructors set every field. The
 * parameterless one gives all zeros, which is what a new save writes. LoadFromJson renames
 * "unitBiomassLevel" in the text so that such saves fill unitPlantsLevel.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableWorldState
	{
		public JsonableWorldState()
		{
			this.unitOxygenLevel = 0f;
			this.unitHeatLevel = 0f;
			this.unitPressureLevel = 0f;
			this.unitPlantsLevel = 0f;
			this.unitInsectsLevel = 0f;
			this.unitAnimalsLevel = 0f;
			this.terraTokens = 0;
			this.allTimeTerraTokens = 0;
		}

		public JsonableWorldState(float _unitOxygenLevel, float _unitHeatLevel, float _unitPressureLevel, float _unitPlantsLevel, float _unitInsectsLevel, float _unitAnimalsLevel, int _terraTokens, int _allTimeTerraTokens)
		{
			this.unitOxygenLevel = _unitOxygenLevel;
			this.unitHeatLevel = _unitHeatLevel;
			this.unitPressureLevel = _unitPressureLevel;
			this.unitPlantsLevel = _unitPlantsLevel;
			this.unitInsectsLevel = _unitInsectsLevel;
			this.unitAnimalsLevel = _unitAnimalsLevel;
			this.terraTokens = _terraTokens;
			this.allTimeTerraTokens = _allTimeTerraTokens;
		}

		public float unitOxygenLevel;

		public float unitHeatLevel;

		public float unitPressureLevel;

		public float unitPlantsLevel;

		public float unitInsectsLevel;

		public float unitAnimalsLevel;

		public int terraTokens;

		public int allTimeTerraTokens;
	}
}
