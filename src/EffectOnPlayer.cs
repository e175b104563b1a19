/*
 * Defines an editor-creatable asset holding one player effect's type, duration in seconds,
 * description localization id and icon, exposed through read-only getters; ActiveEffectOnPlayer
 * copies the duration as its starting countdown.
 */
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "EffectOnPlayer", menuName = "Planet Crafter/EffectOnPlayer")]
	public class EffectOnPlayer : ScriptableObject
	{
		public DataConfig.EffectOnPlayerType effectOnPlayer;
		public int durationInSeconds;
		public string localizationDescriptionId;
		public Sprite icon;
		
		public int GetEffectDuration()
		{
			return this.durationInSeconds;
		}

		public DataConfig.EffectOnPlayerType GetEffectType()
		{
			return this.effectOnPlayer;
		}

		public Sprite GetEffectIcon()
		{
			return this.icon;
		}

		public string GetLocalizationId()
		{
			return this.localizationDescriptionId;
		}
	}
}
