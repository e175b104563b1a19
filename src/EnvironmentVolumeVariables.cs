/*
 * Holds a set of environment overrides, one flagged group per section, plus the runtime blend
 * weight and id used when EnvironmentVolumeLerper and EnvironmentUpdater combine several of these.
 */
using UnityEngine;

namespace SpaceCraft
{
	[CreateAssetMenu(fileName = "EnvironmentVolumeVariables", menuName = "Planet Crafter/EnvironmentVolumeVariables", order = 0)]
	public class EnvironmentVolumeVariables : ScriptableObject
	{
		/// <summary>
		/// EnvironmentUpdater sorts by this value in ascending order, so a higher priority is
		/// blended later and wins.
		/// </summary>
		[Header("Priority")] 
		public float priority;

		[Header("Main Light")]
		public bool changeMainLight;
		public Color mainLightColor;
		public float mainLightIntensity;
	
		[Header("Fog")]
		public bool changeFog;
		
		[Header("Fog Colors")]
		public bool changeFogColor;
		public Color fogColor;
		
		[Header("Fog Increase")]
		[Tooltip("if checked, the fog will only be increase by fogStartIncrease value")]
		public bool onlyChangeFogDistance;
	
		public float fogChangeDistance;
		public bool onlyLimitFogStart;
		public float minFogStart;

		[Header("Fog Range")]
		public float fogStart;
		public float fogEnd;

		[Header("Environement")] 
		[Header("Environement Skybox")] public bool changeSkyBox;
		public Material skyboxProceduralMaterial;
		
		[Header("Environement Lighting")]
		public bool changeEnvironmentLighting;
		/// <summary>
		/// HDR color picker with alpha, for ambient colors that can exceed 1.
		/// </summary>
		[ColorUsage(true,true)]
		public Color skyColor;
		[ColorUsage(true,true)]
		public Color equatorColor;
		[ColorUsage(true,true)]
		public Color groundColor;

		[Header("Intensity multiplier")]
		public bool changeIntensity;
		public float intensityMultiplier;
		
		[Header("Planets")]
		public bool changePlanets;
		public Color planetsColor;
		
		[Header("Post Process Volume")]
		public bool changePostProcess;
		public float hueShift;
		
		/// <summary>
		/// Runtime weight from 0 to 1 set by EnvironmentVolume; at 0 or below, the entry is dropped
		/// from the stack unless it is first.
		/// </summary>
		public float lerpValue;
		/// <summary>
		/// Stack key; it must not be null or empty, and a matching id replaces the existing entry.
		/// </summary>
		public string id;
	}
}
