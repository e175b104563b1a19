/*
 * Game settings that serve both as an editor-created preset asset and as the game-state chunk of a
 * save. These settings are unlock flags, free craft, mineable randomizing, four pace and drain
 * modifiers, a world seed and an intro flag. Mode, dying consequences and start location live
 * twice: as enums used in play and as string labels written to the file. ConvertEnumToStrings runs
 * before writing and ConvertStringsToEnum after reading. CleanSaveStringOfVariables removes the
 * enum numbers from the saved text. ConvertOldFormatToNew fills missing labels from the mode name
 * before the labels are parsed.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SpaceCraft
{
	[Serializable]
	[CreateAssetMenu(fileName = "GameSettingsPreset", menuName = "Planet Crafter/GameSettingsPreset", order = 0)]
	public class JsonableGameState : ScriptableObject
	{
		public bool unlockedSpaceTrading;

		public bool unlockedOreExtrators;

		public bool unlockedTeleporters;

		public bool unlockedDrones;

		public bool unlockedAutocrafter;

		public bool unlockedEverything;

		public bool freeCraft;

		public bool randomizeMineables;

		/// <summary>
		/// Modifiers are stored as doubles that default to 1.0, and the getters and setters convert
		/// them to and from float.
		/// </summary>
		public double modifierTerraformationPace = 1.0;

		public double modifierPowerConsumption = 1.0;

		public double modifierGaugeDrain = 1.0;

		public double modifierMeteoOccurence = 1.0;

		/// <summary>
		/// String forms of the three enums below. These are what a save keeps.
		/// </summary>
		[HideInInspector]
		public string mode;

		[HideInInspector]
		public string dyingConsequencesLabel;

		[HideInInspector]
		public string startLocationLabel;

		/// <summary>
		/// A seed of 0 is replaced in Awake, so 0 means "not set yet".
		/// </summary>
		[HideInInspector]
		public uint worldSeed;

		[HideInInspector]
		public bool hasPlayedIntro;

		public DataConfig.GameSettingMode gameMode;

		public DataConfig.GameSettingDyingConsequences gameDyingConsequences;

		public DataConfig.GameSettingStartLocation gameStartLocation;

		/// <summary>
		/// Random.Range with int bounds excludes the upper bound, so the seed falls between 0 and
		/// int.MaxValue - 1.
		/// </summary>
		private void Awake()
		{
			if (this.worldSeed == 0U)
			{
				this.worldSeed = (uint)UnityEngine.Random.Range(0, int.MaxValue);
			}
		}

		/// <summary>
		/// Enum.Parse throws on a null or unknown label. LoadFromJson catches that and reports the
		/// load as failed.
		/// </summary>
		public void ConvertStringsToEnum()
		{
			this.gameMode = (DataConfig.GameSettingMode)Enum.Parse(typeof(DataConfig.GameSettingMode), this.mode);
			this.gameDyingConsequences = (DataConfig.GameSettingDyingConsequences)Enum.Parse(typeof(DataConfig.GameSettingDyingConsequences), this.dyingConsequencesLabel);
			this.gameStartLocation = (DataConfig.GameSettingStartLocation)Enum.Parse(typeof(DataConfig.GameSettingStartLocation), this.startLocationLabel);
		}

		public void ConvertEnumToStrings()
		{
			this.mode = this.gameMode.ToString();
			this.dyingConsequencesLabel = this.gameDyingConsequences.ToString();
			this.startLocationLabel = this.gameStartLocation.ToString();
		}

		public DataConfig.GameSettingMode GetGameMode()
		{
			return this.gameMode;
		}

		public DataConfig.GameSettingDyingConsequences GetDyingConsequences()
		{
			return this.gameDyingConsequences;
		}

		public DataConfig.GameSettingStartLocation GetStartLocation()
		{
			return this.gameStartLocation;
		}

		public bool GetFreeCraft()
		{
			return this.freeCraft;
		}

		public bool GetCanAlwaysUseLight()
		{
			return this.freeCraft;
		}

		public float GetModifierGaugeDrain()
		{
			return (float)this.modifierGaugeDrain;
		}

		public float GetMeteoOccurenceModifier()
		{
			return (float)this.modifierMeteoOccurence;
		}

		public float GetPowerConsumptionModifier()
		{
			return (float)this.modifierPowerConsumption;
		}

		public float GetTerraformationPaceModifier()
		{
			return (float)this.modifierTerraformationPace;
		}

		public bool GetEverythingUnlocked()
		{
			return this.unlockedEverything;
		}

		public bool GetUnlockedOreExtractors()
		{
			return this.unlockedOreExtrators;
		}

		public bool GetUnlockedAutocrafters()
		{
			return this.unlockedAutocrafter;
		}

		public bool GetUnlockedDrones()
		{
			return this.unlockedDrones;
		}

		public bool GetUnlockedSpaceTrading()
		{
			return this.unlockedSpaceTrading;
		}

		public bool GetUnlockedTeleporters()
		{
			return this.unlockedTeleporters;
		}

		public bool GetRandomizeMineables()
		{
			return this.randomizeMineables;
		}

		public uint GetWorldSeed()
		{
			return this.worldSeed;
		}

		public void SetFreeCraft(bool _freeCraft)
		{
			this.freeCraft = _freeCraft;
		}

		public void SetGaugeDrain(float _gaugeDrain)
		{
			this.modifierGaugeDrain = (double)_gaugeDrain;
		}

		public void SetEverythingUnlocked(bool _unlocked)
		{
			this.unlockedEverything = _unlocked;
		}

		/// <summary>
		/// Runs only when dyingConsequencesLabel is null. It picks consequences and gauge drain
		/// from the mode name: Chill gives NoConsequences and drain about 0.8; Standard, an unknown
		/// name or a null mode gives DropSomeItems; Intense gives DropAllItems and drain about 1.2;
		/// Hardcore gives DeleteSaveFile and drain about 1.6. The mode string is kept as it is.
		/// </summary>
		public void ConvertOldFormatToNew()
		{
			if (this.dyingConsequencesLabel == null)
			{
				string oldModeName = this.mode;
				if (oldModeName != null)
				{
					if (!(oldModeName == "Chill"))
					{
						if (!(oldModeName == "Standard"))
						{
							if (!(oldModeName == "Intense"))
							{
								if (oldModeName == "Hardcore")
								{
									this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.DeleteSaveFile.ToString();
									this.modifierGaugeDrain = 1.6000000238418579;
								}
								else
								{
									this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.DropSomeItems.ToString();
								}
							}
							else
							{
								this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.DropAllItems.ToString();
								this.modifierGaugeDrain = 1.2000000476837158;
							}
						}
						else
						{
							this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.DropSomeItems.ToString();
						}
					}
					else
					{
						this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.NoConsequences.ToString();
						this.modifierGaugeDrain = 0.800000011920929;
					}
				}
				else
				{
					this.dyingConsequencesLabel = DataConfig.GameSettingDyingConsequences.DropSomeItems.ToString();
				}
				// Every save converted this way also gets the Standard start location.
				this.startLocationLabel = DataConfig.GameSettingStartLocation.Standard.ToString();
			}
		}

		/// <summary>
		/// Each pattern matches only a single digit, so ",\"gameMode\":2" is removed but a
		/// two-digit value would keep its second digit.
		/// </summary>
		public string CleanSaveStringOfVariables(string finalSaveString)
		{
			finalSaveString = Regex.Replace(finalSaveString, ",\"gameMode\":[0-9]", "");
			finalSaveString = Regex.Replace(finalSaveString, ",\"gameDyingConsequences\":[0-9]", "");
			finalSaveString = Regex.Replace(finalSaveString, ",\"gameStartLocation\":[0-9]", "");
			return finalSaveString;
		}
	}
}
