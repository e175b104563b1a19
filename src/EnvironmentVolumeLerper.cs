/*
 * Blends one EnvironmentVolumeVariables into a target, section by section: fog, main light,
 * ambient colors, reflection intensity, skybox, planets and hue. When a section's flag on
 * envChange is set, it lerps from envBase toward envChange by lerpValue; otherwise it copies
 * envBase. envToModify may be the same object as envBase, which is how EnvironmentUpdater
 * accumulates its stack.
 */
using UnityEngine;

namespace SpaceCraft
{
	public static class EnvironmentVolumeLerper
	{
		public static void LerpEnvironmentVariables(EnvironmentVolumeVariables envToModify, EnvironmentVolumeVariables envBase, EnvironmentVolumeVariables envChange, float lerpValue){
			// Fog color changes only when both changeFog and changeFogColor are set.
			if(envChange.changeFog && envChange.changeFogColor){
				envToModify.fogColor = Color.Lerp(envBase.fogColor, envChange.fogColor, lerpValue);
			} else {
				envToModify.fogColor = envBase.fogColor;
			}
			if(!envChange.changeFog){
				envToModify.fogStart = envBase.fogStart;
				envToModify.fogEnd = envBase.fogEnd;
			} else if(envChange.onlyChangeFogDistance){
				// The distance mode shifts the base fog by fogChangeDistance. For example, base
				// 10/100 with a change of 20 at weight 0.5 gives 20/110.
				envToModify.fogStart = Mathf.Lerp(envBase.fogStart, envBase.fogStart + envChange.fogChangeDistance, lerpValue);
				envToModify.fogEnd = Mathf.Lerp(envBase.fogEnd, envBase.fogEnd + envChange.fogChangeDistance, lerpValue);
			} else if(envChange.onlyLimitFogStart){
				// The limit mode ignores lerpValue: fog start is raised to minFogStart at once,
				// and fog end is copied.
				envToModify.fogStart = (envBase.fogStart < envChange.minFogStart) ? envChange.minFogStart : envBase.fogStart;
				envToModify.fogEnd = envBase.fogEnd;
			} else {
				envToModify.fogStart = Mathf.Lerp(envBase.fogStart, envChange.fogStart, lerpValue);
				envToModify.fogEnd = Mathf.Lerp(envBase.fogEnd, envChange.fogEnd, lerpValue);
			}
			if(envChange.changeMainLight){
				
				envToModify.mainLightColor = Color.Lerp(envBase.mainLightColor, envChange.mainLightColor, lerpValue);
				envToModify.mainLightIntensity = Mathf.Lerp(envBase.mainLightIntensity, envChange.mainLightIntensity, lerpValue);
			} else {
				envToModify.mainLightColor = envBase.mainLightColor;
				envToModify.mainLightIntensity = envBase.mainLightIntensity;
			}
			if(envChange.changeEnvironmentLighting){
				
				envToModify.skyColor = Color.Lerp(envBase.skyColor, envChange.skyColor, lerpValue);
				envToModify.equatorColor = Color.Lerp(envBase.equatorColor, envChange.equatorColor, lerpValue);
				envToModify.groundColor = Color.Lerp(envBase.groundColor, envChange.groundColor, lerpValue);
			} else {
				envToModify.skyColor = envBase.skyColor;
				envToModify.equatorColor = envBase.equatorColor;
				envToModify.groundColor = envBase.groundColor;
			}
			
			// With the flag off, the multiplier copies the base.
			if (envChange.changeIntensity)
			{
				envToModify.intensityMultiplier = Mathf.Lerp(envBase.intensityMultiplier, envChange.intensityMultiplier, lerpValue);
			}
			else
			{
				envToModify.intensityMultiplier = envBase.intensityMultiplier;
			}

			// When the target has no skybox material, a new Material is cloned from the source, so
			// shared assets are never lerped in place. With the flag off, an existing target
			// material is left untouched. changeSkyBox, changePlanets and changePostProcess on the
			// target are only ever set to true here, never cleared.
			if(envChange.changeSkyBox){
				if(envToModify.skyboxProceduralMaterial == null){
					envToModify.skyboxProceduralMaterial = new Material(envChange.skyboxProceduralMaterial);
				}
				envToModify.skyboxProceduralMaterial.Lerp(envBase.skyboxProceduralMaterial, envChange.skyboxProceduralMaterial, lerpValue);
				envToModify.changeSkyBox = true;
			} else if(envToModify.skyboxProceduralMaterial == null && 
			          envBase.skyboxProceduralMaterial != null)
			{
				envToModify.skyboxProceduralMaterial = new Material(envBase.skyboxProceduralMaterial);
			}

			if (envChange.changePlanets)
			{
				envToModify.planetsColor = Color.Lerp(envBase.planetsColor, envChange.planetsColor, lerpValue);
				envToModify.changePlanets = true;
			}
			else
			{
				envToModify.planetsColor = envBase.planetsColor;
			}
			
			if(envChange.changePostProcess){
				envToModify.hueShift = Mathf.Lerp(envBase.hueShift, envChange.hueShift, lerpValue);
				envToModify.changePostProcess = true;
			} else {
				envToModify.hueShift = envBase.hueShift;
			}
		}
	}
}
