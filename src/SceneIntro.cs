/*
 * Runs a timed intro sequence. Start shakes the player camera, resets skybox exposure and starts a
 * repeating coroutine that raises skybox exposure, particle emission, post-exposure and both light
 * intensities, and sometimes plays a random metal-hit sound. After beforeFade seconds, Finish arms
 * a fade that Update drives on an overlay image. Once the fade passes full, all audio stops, an
 * impact sound plays, and after stayFaded more seconds the main scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.UI;
namespace SpaceCraft
{
    public class SceneIntro : MonoBehaviour
    {
        public float updateInterval;
        public float sparklesValueChange;
        public float skyBoxExposureChangeValue;
        public float postExposureIncrease;
        public GameObject volume;
        public int chanceToSoundOnThousand;
        public List<AudioSource> metalHitsBoxes;
        public Light lightExtorior;
        public float lightExteriorChange;
        public Light lightInterior;
        public float lightInteriorChange;
        public List<ParticleSystem> particles;

        ColorAdjustments colorsVolume;

        private bool firstExposure = false;
        private float timeStartDying;
        private float timeFullFade;
        private bool isDying;
        private bool isFullFade;
        public float beforeFade;
        public float fadeDuration;
        public float stayFaded;
        public Image dyingOveraly;
        public AudioSource impactSound;
        void Start()
        {
            Managers.GetManager<PlayerMainController>().GetComponent<PlayerCameraShake>().SetShaking(true, 0.03f, 0.0f);
            // The volume profile must hold a ColorAdjustments override; otherwise colorsVolume
            // stays null and the coroutine fails at its first contrast write.
            volume.GetComponent<Volume>().profile.TryGet(out colorsVolume);
            RenderSettings.skybox.SetFloat("_Exposure", 1);
            StartCoroutine(UpdateValues(updateInterval));
            // Finish is scheduled by name and runs once, independently of the coroutine, which
            // keeps ticking until the scene unloads.
            Invoke("Finish", beforeFade);
        }
        IEnumerator UpdateValues(float timeRepeat)
        {
            while (true)
            {
                float skyProgress = RenderSettings.skybox.GetFloat("_Exposure");
                RenderSettings.skybox.SetFloat("_Exposure", skyProgress + skyBoxExposureChangeValue);
                foreach (ParticleSystem particuleSystem in particles)
                {
                    var emission = particuleSystem.emission;
                    var emissionMax = particuleSystem.emission.rateOverTime;
                    // The product is added to the current rate on every tick, so each increase is
                    // larger than the last: with sparklesValueChange 0.1, a tick at 10 s adds 1
                    // and a tick at 20 s adds 2.
                    emission.rateOverTime = emissionMax.constant + Time.time * sparklesValueChange;
                }
                colorsVolume.contrast = new ClampedFloatParameter(-100, 100, -100, true);
                colorsVolume.postExposure.value += postExposureIncrease;

                lightExtorior.intensity += lightExteriorChange;
                lightInterior.intensity += lightInteriorChange;
                // The integer overload returns 0 to 999, so each tick plays a sound with
                // probability chanceToSoundOnThousand/1000; for example, 50 gives 5%.
                if (Random.Range(0, 1000) < chanceToSoundOnThousand)
                {
                    // The integer upper bound is exclusive, so any list index can be picked; the
                    // list must not be empty.
                    metalHitsBoxes[Random.Range(0, metalHitsBoxes.Count)].Play();
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
        void Finish()
        {
            timeStartDying = Time.time;
            isDying = true;
        }
        void Update()
        {
            if (isFullFade)
            {
                dyingOveraly.color = new Color(0, 0, 0, 1);
                if (Time.time > timeFullFade + stayFaded)
                {
                    SceneManager.LoadScene(GameConfig.mainSceneName);
                }
                return;
            }
            if (isDying)
            {
                if (Time.time < timeStartDying + fadeDuration)
                {
                    // The 1.5 multiplier makes the alpha pass 1 after two thirds of fadeDuration:
                    // with a 3 s fade, the full-fade state starts just after 2 s, before the outer
                    // time check closes.
                    float lerpValue = Mathf.InverseLerp(timeStartDying, timeStartDying + fadeDuration, Time.time) * 1.5f;
                    if (lerpValue > 1)
                    {
                        timeFullFade = Time.time;
                        isFullFade = true;
                        ExplosionAudio();
                    }
                    dyingOveraly.color = new Color(dyingOveraly.color.r, dyingOveraly.color.g, dyingOveraly.color.b, lerpValue);
                }

            }
        }
        void ExplosionAudio()
        {
            // Every AudioSource in the scene is stopped first, so impactSound, started afterwards,
            // is the only sound left playing.
            foreach (AudioSource audioSource in FindObjectsOfType<AudioSource>())
            {
                audioSource.Stop();
            }
            impactSound.Play();
        }
        void OnDestroy()
        {
            // Puts the skybox exposure back to 1 because the coroutine changes it directly on the
            // render settings material.
            RenderSettings.skybox.SetFloat("_Exposure", 1);
        }
    }
}
