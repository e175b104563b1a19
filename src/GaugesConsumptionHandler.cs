/*
 * Gives the per-second change of oxygen, health and thirst as a fixed negative base scaled by the
 * current gauge drain modifier.
 */
namespace SpaceCraft
{
	using UnityEngine;

	public static class GaugesConsumptionHandler
	{
		private static float baseHealthChangeValuePerSec = -0.06f;
		private static float baseThirstChangeValuePerSec = -0.13f;
		private static float baseOxygenChangeValuePerSec = -1.9f;

		public static float GetOxygenConsumptionRate()
		{
			// With a modifier of 2, oxygen changes by -1.9 * 2 = -3.8 per second. A modifier of 0
			// gives no drain.
			return baseOxygenChangeValuePerSec * Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetModifierGaugeDrain();
		}

		public static float GetHealthConsumptionRate()
		{
			return baseHealthChangeValuePerSec * Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetModifierGaugeDrain();
		}

		public static float GetThirstConsumptionRate()
		{
			return baseThirstChangeValuePerSec * Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetModifierGaugeDrain();
		}
	}
}
