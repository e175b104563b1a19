/*
 * Plays the player's sounds through several AudioSources: footsteps from a coroutine loop,
 * one-shot clips for construction, consumption and damage, a recolt sound whose pitch follows a
 * speed bonus, and the jetpack loop. Input and environment components push state in through the
 * InputOn and Set methods. On each cycle, StepsLoop reads those flags together with PlayerCanAct
 * and PlayerGroundRelation to pick a clip list and the wait before the next step. Clips come from
 * the AudioResourcesHandler manager fetched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace SpaceCraft
{
    public class PlayerAudio : MonoBehaviour
    {
        public AudioSource soundContainerFootsteps;
        public AudioSource soundContainerRecolt;
        public AudioSource soundContainerConstruction;
        public AudioSource soundContainerPlayer;
        public AudioSource soundJetPack;
        public AudioMixer recoltMixer;
        private AudioResourcesHandler audioResourcesHandler;
        private PlayerCanAct playerCanAct;
        private PlayerGroundRelation playerGroundRelation;
        bool isMoving, isRunning, isPanting, isUnderWater, isTouchingWater;
        /// <summary>
        /// Base step interval in seconds. Running divides it by 1.5, giving about 0.33 s.
        /// </summary>
        private float soundLoopTimeSteps = 0.5f;
        private float soundLoopTimePanting = 1f;

        // Start is called before the first frame update
        void Start()
        {
            playerCanAct = GetComponent<PlayerCanAct>();
            playerGroundRelation = GetComponent<PlayerGroundRelation>();
            audioResourcesHandler = Managers.GetManager<AudioResourcesHandler>();
            soundContainerRecolt.clip = audioResourcesHandler.recoltSound;
            StartCoroutine(StepsLoop());
            StartCoroutine(PantingLoop(soundLoopTimePanting));
        }

        private IEnumerator StepsLoop()
        {
            while (true)
            {
                // The interval is reset on every cycle, so the running and swimming factors never
                // pile up.
                float timeRepeat = soundLoopTimeSteps;
                if (isMoving)
                {
                    List<AudioClip> stepToUse = new List<AudioClip>();
                    if (playerCanAct.GetCanMove())
                    {
                        if (isRunning) timeRepeat /= 1.5f;
                        if (isUnderWater)
                        {
                            // The int overload of Random.Range excludes its maximum, so swim
                            // strokes are spaced 5 to 11 times the interval. For example, 0.5 s ×
                            // 7 gives 3.5 s, or about 2.33 s when running.
                            timeRepeat *= Random.Range(5, 12);
                            stepToUse = audioResourcesHandler.swimming;
                        }
                        else if(playerGroundRelation.GetIsGrounded())
                        {
                            // The order sets priority: touching water beats any ground surface
                            // type, and rocks reuse the sand clips.
                            if (isTouchingWater) stepToUse = audioResourcesHandler.walkOnWater;
                            else if (playerGroundRelation.GetIsOnTerrain()) stepToUse = audioResourcesHandler.walkOnSand;
                            else if (playerGroundRelation.GetIsOnMetal()) stepToUse = audioResourcesHandler.walkOnMetal;
                            else if (playerGroundRelation.GetIsOnRocks()) stepToUse = audioResourcesHandler.walkOnSand;
                            else if (playerGroundRelation.GetIsOnWood()) stepToUse = audioResourcesHandler.walkOnWood;
                        }
                        // In the air or on an unmatched surface the list stays empty and
                        // PlayRandomStep plays nothing, but the wait still applies.
                        PlayRandomStep(stepToUse);

                    }
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private IEnumerator PantingLoop(float timeRepeat)
        {
            while (true)
            {
                yield return new WaitForSeconds(timeRepeat);
            }
        }
        public void PlayDie()
        {

        }

        public void PlayCreateGhost()
        {
            soundContainerConstruction.PlayOneShot(audioResourcesHandler.createGhost);
        }

        public void PlayBuildGhost()
        {
            soundContainerConstruction.PlayOneShot(audioResourcesHandler.buildGhost);
        }

        public void PlayDeconstruct()
        {
            soundContainerConstruction.PlayOneShot(audioResourcesHandler.buildGhost);
        }

        public void PlayConsumeWater()
        {
            soundContainerPlayer.PlayOneShot(audioResourcesHandler.playerConsumeWater);
        }

        public void PlayConsumeHealth()
        {
            soundContainerPlayer.PlayOneShot(audioResourcesHandler.playerConsumeWater);
        }

        public void PlayConsumeOxygen()
        {
            soundContainerPlayer.PlayOneShot(audioResourcesHandler.playerConsumeOxygen);
        }

        public void PlayChangeTool()
        {
            soundContainerConstruction.PlayOneShot(audioResourcesHandler.changeTool);
        }

        public void PlayGrab()
        {
            soundContainerPlayer.PlayOneShot(audioResourcesHandler.playerGrab);
        }

        public void PlayFallDamage()
        {
            soundContainerPlayer.PlayOneShot(audioResourcesHandler.playerFallDamage);
        }

        public void PlayRecolt(bool _play, float _changeSpeedPercentage = 0)
        {
            if (_play)
            {
                // A +20 percentage gives a pitch of 1.2 and sends 1/1.2 ≈ 0.83 to the RecoltPitch
                // mixer parameter.
                soundContainerRecolt.pitch = 1 + (_changeSpeedPercentage / 100);
                recoltMixer.SetFloat("RecoltPitch", 1 / (1 + (_changeSpeedPercentage / 100)));
                soundContainerRecolt.Play();
            }
            else
            {
                soundContainerRecolt.Stop();
            }
        }

        public void PlayPlayerSound(AudioClip _audioClip)
        {
            soundContainerPlayer.PlayOneShot(_audioClip);
        }

        private void PlayRandomStep(List<AudioClip> _stepsArray)
        {
            if (_stepsArray.Count == 0) return;
            // The int Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
            // picked.
            AudioClip stepSoundPlaying = _stepsArray[Random.Range(0, _stepsArray.Count)];
            soundContainerFootsteps.PlayOneShot(stepSoundPlaying);
        }

        public void InputOnMove(Vector2 value)
        {
            // Any non-zero axis counts as moving.
            isMoving = value.x != 0 || value.y != 0 ? true : false;
        }

        public void InputOnRun(float value)
        {
            // Running is true only while moving and the run value is positive. It is re-evaluated
            // only when run input arrives.
            isRunning = isMoving ? value > 0 ? true : false : false ;
        }

        public void InputOnJump(float value)
        {
            
        }

        public void SetIsPanting(bool _isPanting)
        {
            isPanting = _isPanting;
        }

        public void SetUnderWater(bool _isUnderWater)
        {
            isUnderWater = _isUnderWater;
        }

        public void SetTouchingWater(bool _isTouchingWater)
        {
            isTouchingWater = _isTouchingWater;
        }

        public void SetJetpacking(bool _isJetpacking)
        {
            // The isPlaying check stops repeated true calls from restarting the loop.
            if (_isJetpacking && !soundJetPack.isPlaying) soundJetPack.Play();
            else if(!_isJetpacking) soundJetPack.Stop();
        }
    }
}
