/*
 * Tracks which tagged trigger volumes the player is in and pushes the resulting flags to movement,
 * gauges, weather and audio. Trigger enter and exit add and remove HomemadeTag values in a list
 * that may hold duplicates, so overlapping volumes with one tag count separately. Livable
 * colliders are also kept so that destroyed ones can be purged: every three seconds by a
 * coroutine, or on demand by VerifyLivableColliders. After every change, SendColliderInfos turns
 * the tag list into booleans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerDirectEnvironment : MonoBehaviour
    {

        /// <summary>
        /// Holds one entry per entered tagged collider. List.Remove drops a single occurrence, so
        /// leaving one of two overlapping water volumes still leaves underwater true.
        /// </summary>
        private List<DataConfig.HomemadeTag> collidersEnteredTags = new List<DataConfig.HomemadeTag>();
        private List<Collider> collidersLivableEntered = new List<Collider>();
        private PlayerStatus playerStatus;
        private PlayerGaugesHandler playerGaugesHandler;
        private PlayerMovable playerMovable;
        private PlayerAudio playerAudio;
        private MeteoHandler meteoHandler;
        private bool isTouchingWater = false;

        private void Start()
        {
            playerStatus = GetComponent<PlayerStatus>();
            playerGaugesHandler = GetComponent<PlayerGaugesHandler>();
            playerMovable = GetComponent<PlayerMovable>();
            playerAudio = GetComponent<PlayerAudio>();
            meteoHandler = Managers.GetManager<MeteoHandler>();
            StartCoroutine(CheckIfCollidersStillExists(3f));
        }

        private void OnTriggerEnter(Collider other)
        {
            var homemadeTag = other.gameObject.GetComponent<HomemadeTag>();
            if (homemadeTag != null)
            {
                collidersEnteredTags.Add(homemadeTag.GetHomemadeTag());
                if (homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.IsInsideLivable)
                {
                    playerStatus.SetLastBreathingPosition(other.gameObject);
                    collidersLivableEntered.Add(other);
                }
                else if (homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.IsUnderTerrain)
                {
                    // Falling under the terrain respawns the player, and the tag is removed right
                    // away instead of waiting for an exit.
                    playerStatus.DieAndRespawn();
                    collidersEnteredTags.Remove(DataConfig.HomemadeTag.IsUnderTerrain);
                }
                SendColliderInfos();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            var homemadeTag = other.gameObject.GetComponent<HomemadeTag>();
            if (homemadeTag != null)
            {
                collidersEnteredTags.Remove(homemadeTag.GetHomemadeTag());
                if (homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.IsInsideLivable)
                {
                    collidersLivableEntered.Remove(other);
                }
                SendColliderInfos();
            }
        }

        private IEnumerator CheckIfCollidersStillExists(float timeRepeat)
        {
            while (true)
            {
                // Walks backwards so that removals don't shift indices not yet visited.
                for (int i = collidersLivableEntered.Count - 1; i > -1; i--)
                {
                    var colliderItem = collidersLivableEntered[i];
                    if (colliderItem == null)
                    {
                        collidersEnteredTags.Remove(DataConfig.HomemadeTag.IsInsideLivable);
                        collidersLivableEntered.Remove(colliderItem);
                    }
                }
                SendColliderInfos();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void VerifyLivableColliders()
        {
            for (int i = collidersLivableEntered.Count - 1; i > -1; i--)
            {
                var colliderItem = collidersLivableEntered[i];
                // Unlike the coroutine, this also drops colliders whose axis-aligned bounds no
                // longer contain the player's position.
                if (colliderItem == null || !colliderItem.bounds.Contains(transform.position))
                {
                    collidersEnteredTags.Remove(DataConfig.HomemadeTag.IsInsideLivable);
                    collidersLivableEntered.Remove(colliderItem);
                }
            }
            SendColliderInfos();
        }

        private void SendColliderInfos()
        {
            // Skips the update when the movement component isn't cached yet.
            if (playerMovable == null) return;

            bool isInsideLivable = collidersEnteredTags.Contains(DataConfig.HomemadeTag.IsInsideLivable);
            bool underWater = collidersEnteredTags.Contains(DataConfig.HomemadeTag.IsUnderWater);
            bool touchingWater = collidersEnteredTags.Contains(DataConfig.HomemadeTag.IsTouchingWater);
            bool shouldNotRainHere = collidersEnteredTags.Contains(DataConfig.HomemadeTag.ShouldNotRainHere);
            bool inNoFlyZone = collidersEnteredTags.Contains(DataConfig.HomemadeTag.NoFlyZone);

            playerMovable.IsSwimming(underWater);
            // Breathing permission is only updated out of water; underwater, the gauges receive
            // only the underwater flag.
            if (underWater == false) playerGaugesHandler.SetPlayerCanBreathe(isInsideLivable);
            playerGaugesHandler.SetPlayerIsUnderWater(underWater);
            // For the weather, being underwater counts the same as being inside a livable volume.
            meteoHandler.SetIsInLivable(isInsideLivable || underWater);
            meteoHandler.SetShouldNotRain(shouldNotRainHere);
            playerAudio.SetUnderWater(underWater);
            playerAudio.SetTouchingWater(touchingWater);
            playerMovable.SetIsInNoFlyZone(inNoFlyZone);
        }

        public bool GetIsInLivable()
        {
            return collidersEnteredTags.Contains(DataConfig.HomemadeTag.IsInsideLivable);
        }
    }
}
