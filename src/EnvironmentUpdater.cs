/*
 * Blends the current set of environment volume settings into one result and pushes it to fog, main
 * light, ambient colors, reflection intensity, the skybox, planet materials and the post-process
 * hue. Volumes register through SetVolumeData, which re-enables this component. The next Update
 * then runs UpdateFinalSettings once and disables the component again. Entries are sorted by
 * ascending priority: the first entry seeds the result, and each later one is lerped over it by
 * its own lerpValue. A second object remembers what was last applied, so scene state is only
 * written when a value changes. InitEnvironmentUpdate must run first, since UpdateFinalSettings
 * does nothing while finalEnvironmentValues is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Object = UnityEngine.Object;

namespace SpaceCraft
{
    public class EnvironmentUpdater : MonoBehaviour
    {
        public Light mainLight;
        public Material gameSkyBoxMaterial;
        public ReflectionProbe reflectionProbe;
        
        public Volume globalVolume;
        public EnvironmentVolumeVariables finalEnvironmentValues;
        public EnvironmentVolumeVariables previousFinalEnvironmentValues;
        private float globalVolumeOriginHue;
        private ColorAdjustments colorAdjustments;

        /// <summary>
        /// Sorted by ascending priority, with at most one entry per id; the last entry has the
        /// strongest say.
        /// </summary>
        private List<EnvironmentVolumeVariables> volumesStack = new List<EnvironmentVolumeVariables>();
        private List<Material> planetsMaterials = new List<Material>();
        /// <summary>
        /// Parallel to planetsMaterials by index, so OnDestroy can restore each material's original
        /// color.
        /// </summary>
        private List<Color> planetsOriginalColors = new List<Color>();
        
        private List<int> toRemoveVolumesIndex = new List<int>();
        /// <summary>
        /// Sum of R, G and B of the sky color when the reflection probe was last rendered.
        /// </summary>
        private float lastAppliedSkyColorForProbe = 0;

        public void InitEnvironmentUpdate()
        {
            EnvironmentOtherPlanet[] planetComponents = FindObjectsOfType<EnvironmentOtherPlanet>();
            foreach (EnvironmentOtherPlanet planetComponent in planetComponents)
            {
                // sharedMaterial is the asset shared by every renderer using it, which is why
                // OnDestroy writes the original colors back.
                Material planetMaterial = planetComponent.GetComponent<MeshRenderer>().sharedMaterial;
                planetsMaterials.Add(planetMaterial);
                planetsOriginalColors.Add(planetMaterial.GetColor("_SkyblendA"));
            }
            
            previousFinalEnvironmentValues = ScriptableObject.CreateInstance<EnvironmentVolumeVariables>();
            finalEnvironmentValues = ScriptableObject.CreateInstance<EnvironmentVolumeVariables>();
            // colorAdjustments stays null if the profile has no Color Adjustments override, and
            // both hue and brightness changes are then skipped.
            if (globalVolume.GetComponent<Volume>().profile.TryGet(out colorAdjustments))
            {
                globalVolumeOriginHue = colorAdjustments.hueShift.value;
            }
            SetBrightness(GameOptionsUtility.GameOption.Get<GameOptionsUtility.GeneralOption>().brightness);
        }

        private void Update()
        {
            UpdateFinalSettings();
        }

        /// <summary>
        /// Inserts or replaces the entry, re-sorts it with LINQ OrderBy (a stable sort, so equal
        /// priorities keep their order) and enables the component so the next Update blends once.
        /// </summary>
        public void SetVolumeData(EnvironmentVolumeVariables _env)
        {
            SetVolumeDataInStack(_env);
            volumesStack = volumesStack.OrderBy(o => o.priority).ToList();
            enabled = true;
        }
        
        private void SetVolumeDataInStack(EnvironmentVolumeVariables _env){
            // An entry without an id is reported as a critical error and not stored, because the
            // id is the key used for replacement.
            if(_env.id == null || _env.id == "")
            {
                ErrorsHandler.CriticalError("EnvironmentVolumeVariables set without id, this is not allowed");
                return;
            }
            for (int i = 0; i < volumesStack.Count; i++)
            {
                // A matching id replaces the stored reference, so each volume keeps a single slot
                // that it overwrites.
                if(volumesStack[i].id == _env.id){
                    volumesStack[i] = _env;
                    return;
                }
            }
            volumesStack.Add(_env);
        }
        
        private void UpdateFinalSettings()
        {
            if (finalEnvironmentValues == null)
            {
                return;
            }

            toRemoveVolumesIndex.Clear();
            for (int i = 0; i < volumesStack.Count; i++)
            {
                EnvironmentVolumeVariables _currVol = volumesStack[i];
                // The lowest-priority entry is lerped with itself at 0, which copies its values,
                // subject to its own flags, as the starting point.
                if(i == 0){
                    EnvironmentVolumeLerper.LerpEnvironmentVariables(this.finalEnvironmentValues, _currVol, _currVol, 0);
                } else {
                    // Each later entry blends from the running result toward its own values by its
                    // lerpValue, using the same object as target and base.
                    EnvironmentVolumeLerper.LerpEnvironmentVariables(this.finalEnvironmentValues, this.finalEnvironmentValues, _currVol, _currVol.lerpValue);
                    // An entry with weight 0 or less has no effect, so it is marked for removal;
                    // index 0 is never removed here.
                    if(_currVol.lerpValue <= 0){
                        toRemoveVolumesIndex.Add(i);
                    }
                }
            }

            // Each setting is written to RenderSettings or the light only when it differs from the
            // previous result.
            if (previousFinalEnvironmentValues.fogColor != finalEnvironmentValues.fogColor)
            {
                RenderSettings.fogColor = finalEnvironmentValues.fogColor;
            }

            if (previousFinalEnvironmentValues.fogStart != finalEnvironmentValues.fogStart)
            {
                RenderSettings.fogStartDistance = finalEnvironmentValues.fogStart;
            }

            if (previousFinalEnvironmentValues.fogEnd != finalEnvironmentValues.fogEnd)
            {
                RenderSettings.fogEndDistance = finalEnvironmentValues.fogEnd;
            }

            if (previousFinalEnvironmentValues.mainLightColor != finalEnvironmentValues.mainLightColor)
            {
                mainLight.color = finalEnvironmentValues.mainLightColor;
            }

            if (previousFinalEnvironmentValues.mainLightIntensity != finalEnvironmentValues.mainLightIntensity)
            {
                mainLight.intensity = finalEnvironmentValues.mainLightIntensity;
            }

            if (previousFinalEnvironmentValues.skyColor != finalEnvironmentValues.skyColor)
            {
                RenderSettings.ambientSkyColor = finalEnvironmentValues.skyColor;
            }
            if (previousFinalEnvironmentValues.equatorColor != finalEnvironmentValues.equatorColor)
            {
                RenderSettings.ambientEquatorColor = finalEnvironmentValues.equatorColor;
            }
            if (previousFinalEnvironmentValues.groundColor != finalEnvironmentValues.groundColor)
            {
                RenderSettings.ambientGroundColor = finalEnvironmentValues.groundColor;
            }

            if (previousFinalEnvironmentValues.intensityMultiplier != finalEnvironmentValues.intensityMultiplier)
            {
                RenderSettings.reflectionIntensity = finalEnvironmentValues.intensityMultiplier;
            }
            
            // The skybox changes only when a volume has set changeSkyBox on the result. When a
            // previous material exists, only the _HorizonColor property is compared to decide
            // whether to copy.
            if (finalEnvironmentValues.changeSkyBox)
            {
                if (previousFinalEnvironmentValues.skyboxProceduralMaterial != null)
                {
                    if (previousFinalEnvironmentValues.skyboxProceduralMaterial.GetColor("_HorizonColor") != finalEnvironmentValues.skyboxProceduralMaterial.GetColor("_HorizonColor"))
                    {
                        // Lerping between the same material at 1 copies its interpolatable
                        // properties into the game skybox material.
                        gameSkyBoxMaterial.Lerp(finalEnvironmentValues.skyboxProceduralMaterial, finalEnvironmentValues.skyboxProceduralMaterial, 1);
                    }
                }
                else
                {
                    gameSkyBoxMaterial.Lerp(finalEnvironmentValues.skyboxProceduralMaterial, finalEnvironmentValues.skyboxProceduralMaterial, 1);
                }
            }

            if (previousFinalEnvironmentValues.planetsColor != finalEnvironmentValues.planetsColor)
            {
                foreach (Material planetMat in planetsMaterials)
                {
                    planetMat.SetColor("_SkyblendA", finalEnvironmentValues.planetsColor);
                }
            }
            
            // colorAdjustments is set only if the global volume profile has a Color Adjustments
            // override; without one the hue shift is skipped.
            if(finalEnvironmentValues.changePostProcess && colorAdjustments != null){
                colorAdjustments.hueShift.value = finalEnvironmentValues.hueShift;
            }

            // Copies the current result into previousFinalEnvironmentValues, which the next run
            // compares against.
            EnvironmentVolumeLerper.LerpEnvironmentVariables(previousFinalEnvironmentValues, finalEnvironmentValues, finalEnvironmentValues, 0);
            // The probe is re-rendered only when the summed sky RGB moves by more than 0.1. For
            // example, a sum going from 1.35 to 1.5 triggers a render, and 1.35 to 1.4 does not.
            float currSkyColorVal = finalEnvironmentValues.skyColor.r + finalEnvironmentValues.skyColor.g + finalEnvironmentValues.skyColor.b;
            
            if (Mathf.Abs(currSkyColorVal - lastAppliedSkyColorForProbe) > 0.1f)
            {
                reflectionProbe.RenderProbe();
                lastAppliedSkyColorForProbe = currSkyColorVal;
            }

            // The indices were collected in ascending order, so each earlier removal shifts the
            // later ones down by one. For example, marks at 2 and 4 remove index 2, then index 3.
            int removedValue = 0;
            foreach (int volIndex in toRemoveVolumesIndex)
            {
                volumesStack.RemoveAt(volIndex - removedValue);
                removedValue++;
            }

            // Turning off here makes the blend a one-shot per SetVolumeData call rather than per
            // frame.
            enabled = false;
        }

        /// <summary>
        /// Writes the brightness level to the post-exposure of the Color Adjustments override, if
        /// one was found.
        /// </summary>
        public void SetBrightness(float _brightnessLevel)
        {
            if (colorAdjustments != null)
            {
                colorAdjustments.postExposure.value = _brightnessLevel;
            }
        }

        /// <summary>
        /// Writes each recorded original _SkyblendA color back to its shared planet material,
        /// matched by list index.
        /// </summary>
        private void OnDestroy()
        {
            int colorsCount = 0;
            foreach (Material planetMat in planetsMaterials)
            {
                planetMat.SetColor("_SkyblendA", planetsOriginalColors[colorsCount]);
                colorsCount++;
            }
        }
    }
}
