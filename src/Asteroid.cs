/*
 * Moves a spawned asteroid along its forward axis with a random speed that keeps rising, and grows
 * it until it reaches a random scale limit. On its first trigger contact with a qualifying
 * collider it switches from trail effects and audio to impact effects and audio. It then removes
 * its collider and hides its body, shakes the camera and may damage the player by distance, and
 * hands itself to AsteroidsImpactHandler.CreateImpact, which can read the debris and group
 * settings through the getters. Finally it decrements the linked AsteroidEventData's live count
 * and schedules its own destruction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace SpaceCraft
{
    public class Asteroid : MonoBehaviour
    {
        [Header("Values")]
        public Vector2 initialSpeedRange;
        /// <summary>
        /// Each Vector2 range here is sampled once in DefineVariables with Random.Range(x, y), so
        /// every instance gets its own speed, starting acceleration, acceleration cap and scale
        /// limit.
        /// </summary>
        public Vector2 accelerationRange;
        public Vector2 maxAccelerationRange;
        public Vector2 maxScaleRange;
        public GameObject fxContainerTail;
        public GameObject fxContainerImpact;
        
        public GameObject asteroidBody;
        [Tooltip("Asteroid object will be destroy X sec after impact")]
        
        public float destroyTime = 10.0f;
        public AudioSource audioExplosion;
        public AudioSource audioTrail;
        public bool shakeOnImpact;
        public bool doDamage;

        [Header("Spawning group")]
        public float numberOfResourceInDebris = 0;
        /// <summary>
        /// Entries are resolved by id into GroupItem objects in Start and returned by
        /// GetAssociatedGroups.
        /// </summary>
        public List<GroupDataItem> groupsSelected;
        [Header("Debris")]
        public List<GameObject> debrisRocks;
        public int debrisNumber;
        [Tooltip("If true, asteroid body will be placed on terrain")]
        public bool placeAsteroidBody;
        [Tooltip("In seconds")]
        public float debrisDestroyTime;
        public float debrisSize;
        
        /// <summary>
        /// Filled once in Start, in the same order as groupsSelected.
        /// </summary>
        private List<GroupItem> associatedGroups= new List<GroupItem>();
        /// <summary>
        /// Set at the end of OnTriggerEnter; it stops both movement in Update and any second
        /// impact.
        /// </summary>
        private bool hasCrashed = false;
        private float initialSpeed;
        private float acceleration;
        private float maxAcceleration;
        private float maxScale;
        /// <summary>
        /// Lifetime in seconds; Start schedules destruction after this delay whether or not the
        /// asteroid ever crashes.
        /// </summary>
        private float maxLiveTime = 180;
        
        //transient
        private AsteroidEventData linkedAsteroidEvent;

        private void Start()
        {
            DefineVariables();
            SetFxStatuts(fxContainerTail, true);
            SetFxStatuts(fxContainerImpact, false);
            
            Destroy(gameObject, maxLiveTime);
            
            if (audioExplosion != null)
            {
                audioExplosion.Stop();
            }
            if (audioTrail != null)
            {
                audioTrail.Play();
            }
            // Each id is looked up in GroupsHandler and cast to GroupItem, so an id that resolves
            // to another type throws here.
            foreach (GroupDataItem groupDataItem in groupsSelected)
            {
                associatedGroups.Add((GroupItem)GroupsHandler.GetGroupViaId(groupDataItem.id));
            }
        }
        
        void Update()
        {
            if (hasCrashed)
            {
                return;
            }
            // Distance per frame is deltaTime × initialSpeed × acceleration, so the current
            // acceleration multiplies the base speed.
            transform.position += transform.forward * Time.deltaTime * initialSpeed * acceleration;
            // Acceleration grows in proportion to itself. For example, 2 at deltaTime 0.02 becomes
            // 2.04, so it compounds until it is clamped to maxAcceleration below.
            acceleration += acceleration * Time.deltaTime;

            if (acceleration > maxAcceleration)
            {
                acceleration = maxAcceleration;
            }

            // Compares vector lengths. With maxScale 3 the limit is about 5.196, the length of
            // (3,3,3), so growth stops once localScale reaches that length.
            if (transform.localScale.magnitude <= new Vector3(maxScale,maxScale,maxScale).magnitude)
            {
                // Adds acceleration / 10000 to each axis every frame, not scaled by deltaTime. For
                // example, acceleration 50 adds 0.005 per axis per frame.
                transform.localScale += new Vector3(acceleration / 10000, acceleration / 10000, acceleration / 10000);
            }
        }

        private void DefineVariables()
        {
            initialSpeed = UnityEngine.Random.Range(initialSpeedRange.x, initialSpeedRange.y);
            acceleration = UnityEngine.Random.Range(accelerationRange.x, accelerationRange.y);
            maxAcceleration = UnityEngine.Random.Range(maxAccelerationRange.x, maxAccelerationRange.y);
            maxScale = UnityEngine.Random.Range(maxScaleRange.x, maxScaleRange.y);
        }
        
        void OnTriggerEnter(Collider other)
        {
            if (hasCrashed)
            {
                return;
            }

            // Contacts with sector markers, environment or post-process volumes, other asteroids
            // (on the collider or a parent) and the ignore-raycast layer do not count as an
            // impact.
            if (other.gameObject.GetComponent<Sector>() != null)
            {
                return;
            }
            if (other.gameObject.GetComponent<SectorEnter>() != null)
            {
                return;
            }
            if (other.gameObject.GetComponent<SectorExit>() != null)
            {
                return;
            }
            
            if (other.gameObject.GetComponent<EnvironmentVolume>() != null)
            {
                return;
            }
            
            if (other.gameObject.GetComponent<Volume>() != null)
            {
                return;
            }
            
            if (other.gameObject.GetComponent<Asteroid>() != null)
            {
                return;
            }
            
            if (other.gameObject.GetComponentInParent<Asteroid>() != null)
            {
                return;
            }

            if (other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast))
            {
                return;
            }

            // Removes the Turn_Move component from the body's children before the body is hidden.
            if (asteroidBody.GetComponentInChildren<Turn_Move>() != null)
            {
                Destroy(asteroidBody.GetComponentInChildren<Turn_Move>());
            }

            SetFxStatuts(fxContainerTail, false);
            SetFxStatuts(fxContainerImpact, true);

            if (audioExplosion != null)
            {
                audioExplosion.Play();
            }
            if (audioTrail != null)
            {
                audioTrail.Stop();
            }
            
            // Destroying the collider stops further trigger events, and hiding the body leaves
            // only the impact effects and audio visible.
            Destroy(GetComponent<Collider>());
            asteroidBody.SetActive(false);
            
            // This one distance drives both the camera shake and the damage tiers below.
            PlayerMainController playerController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            float playerDistance = Vector3.Distance(playerController.transform.position, transform.position);
            if (shakeOnImpact)
            {
                // Tiers: under 10 units gives 0.35, under 20 gives 0.3, above 270 gives 0, above
                // 200 gives 0.1, and anything else stays at 0.2. The shake parameter is fixed at
                // 0.15.
                float shakingPower = 0.2f;
                if (playerDistance < 10)
                {
                    shakingPower = 0.35f;
                }
                else if (playerDistance < 20)
                {
                    shakingPower = 0.3f;
                }
                else if (playerDistance > 270)
                {
                    shakingPower = 0f;
                }
                else if (playerDistance > 200)
                {
                    shakingPower = 0.1f;
                }
                playerController.GetPlayerCameraShake().SetShaking(true, shakingPower, 0.15f);
            }
            // Passes this instance so the handler can read the debris, resource and placement
            // settings through the getters below.
            Managers.GetManager<AsteroidsImpactHandler>().CreateImpact(gameObject.transform.position, this);
            
            // Damage applies only when the player is not in a livable environment. Under 5 units
            // costs 65 health and under 17 costs 30, both with the achievement unlock; beyond 17
            // nothing happens.
            if (doDamage && !playerController.GetPlayerDirectEnvironment().GetIsInLivable())
            {
                if (playerDistance < 5)
                {
                    playerController.GetPlayerView().GetDamage(0.6f);
                    playerController.GetPlayerGaugesHandler().AddHealth(-65);
                    Managers.GetManager<AchievementsHandler>().UnlockAchievemement(AchievementsData.Ids.EVENT_METEORHIT);
                }
                else if (playerDistance < 17)
                {
                    playerController.GetPlayerView().GetDamage(0.8f);
                    playerController.GetPlayerGaugesHandler().AddHealth(-30);
                    Managers.GetManager<AchievementsHandler>().UnlockAchievemement(AchievementsData.Ids.EVENT_METEORHIT);
                }
            }
            
            // linkedAsteroidEvent must be assigned through SetLinkedAsteroidEvent before any
            // impact, because it is used here without a null check.
            linkedAsteroidEvent.ChangeExistingAsteroidsCount(-1);
            // Waits destroyTime seconds before removing the object, so the impact particles and
            // explosion audio can still play.
            Destroy(gameObject, destroyTime);
            hasCrashed = true;
        }

        /// <summary>
        /// Plays or stops every active ParticleSystem under the container, the container included;
        /// inactive children are not returned by GetComponentsInChildren.
        /// </summary>
        private void SetFxStatuts(GameObject container, bool status)
        {
            ParticleSystem[] systems = container.GetComponentsInChildren<ParticleSystem>();
        
            foreach (var emitSystem in systems)
            {
                if (emitSystem == null)
                {
                    continue;
                }
            
                if (status)
                {
                    emitSystem.Play();
                }
                if (!status)
                {
                    emitSystem.Stop();
                }
            }
        }

        /// <summary>
        /// These accessors return the inspector values and lists themselves, with no copying.
        /// </summary>
        public GameObject GetAsteroidBody()
        {
            return asteroidBody;
        }

        public List<GroupItem> GetAssociatedGroups()
        {
            return associatedGroups;
        }
        
        /// <summary>
        /// Links the spawning event whose live-asteroid count OnTriggerEnter lowers by one on
        /// impact.
        /// </summary>
        public void SetLinkedAsteroidEvent(AsteroidEventData _linkedAsteroidEvent)
        {
            linkedAsteroidEvent = _linkedAsteroidEvent;
        }

        public List<GameObject> GetDebrisObjects()
        {
            return debrisRocks;
        }

        public int GetDebrisNumber()
        {
            return debrisNumber;
        }

        public float GetDebrisDestroyTime()
        {
            return debrisDestroyTime;
        }

        public float GetDebrisSize()
        {
            return debrisSize;
        }
        
        public float GetNumberOfResourceInDebris()
        {
            return numberOfResourceInDebris;
        }
        
        public bool GetPlaceAsteroidBody()
        {
            return placeAsteroidBody;
        }
    }
}
