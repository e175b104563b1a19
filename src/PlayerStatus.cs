/*
 * Watches the thirst, oxygen and health gauges each frame and runs a timed death sequence when any
 * of them reaches zero or below. During the sequence the overlay alpha and the dying sound volume
 * rise together, and the player's actions are blocked near the end. When GameConfig.dyingTime runs
 * out, the dying consequences are applied, the player is moved to a respawn point, the emptied
 * gauges are partly refilled and all windows are closed. If every gauge goes back above zero
 * first, the overlay, sound and blocked state are all reset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class PlayerStatus : MonoBehaviour
    {
        // temp system that does not even use units
        // and don't change value according to time
        public Image dyingOveraly;
        public GroupData canisterGroup;
        public AudioSource dyingSound;

        Vector3 lastBreathingPosition;

        PlayerGaugesHandler playerGaugeHandler;

        // Start / has been dying
        bool isDying = false;
        float timeStartDying;
        void Start()
        {
            CleanOverlay();
            playerGaugeHandler = GetComponent<PlayerGaugesHandler>();
        }

        void Update()
        {

            // A single empty gauge is enough to start or continue dying.
            if (playerGaugeHandler.GetPlayerGaugeThirst().GetValue() <= 0 ||
                playerGaugeHandler.GetPlayerGaugeOxygen().GetValue() <= 0 ||
                playerGaugeHandler.GetPlayerGaugeHealth().GetValue() <= 0)
            {
                if (!isDying)
                {
                    // The start time is recorded only on the first frame of a sequence, so later
                    // frames keep measuring from it.
                    timeStartDying = Time.time;
                }
                isDying = true;
                if (!dyingSound.isPlaying)
                {
                    dyingSound.Play();
                }
            }
            else
            {
                // unsure about the reset parameters, is it better to leave the effect if you had the dying sequence for a plant or something ?
                CleanOverlay();
                GetComponent<PlayerCanAct>().SetIsDying(false);
                isDying = false;
                dyingSound.volume = 0;
                dyingSound.Stop();
            }

            if (isDying)
            {
                if (Time.time < timeStartDying + GameConfig.dyingTime)
                {
                    // The fade goes from 0 to 1.5 over dyingTime. For example, with dyingTime 10,
                    // the fade is 0.75 after 5 s and reaches 1 at about 6.7 s.
                    float dyingFade = Mathf.InverseLerp(timeStartDying, timeStartDying + GameConfig.dyingTime, Time.time) * 1.5f;
                    dyingOveraly.color = new Color(dyingOveraly.color.r, dyingOveraly.color.g, dyingOveraly.color.b, dyingFade);
                    // This holds once more than 90% of dyingTime has passed, for example after 9 s
                    // of 10.
                    if (Time.time + GameConfig.dyingTime / 10 > timeStartDying + GameConfig.dyingTime)
                    {
                        GetComponent<PlayerCanAct>().SetIsDying(true);
                    }

                    dyingSound.volume = dyingFade;
                }
                else
                {
                    // Consequences are applied before DieAndRespawn refills the gauges. The refill
                    // then lets the next Update take the reset branch and clear the overlay and
                    // sound.
                    DyingConsequencesHandler.HandleDyingConsequences(GetComponent<PlayerMainController>(), GroupsHandler.GetGroupViaId(canisterGroup.id));
                    DieAndRespawn();
                    Managers.GetManager<WindowsHandler>().CloseAllWindows();
                }
            }

        }
        /// <summary>
        /// Places the player at the last breathing position, or, if none was ever stored, at the
        /// centre of the collider of the first object tagged Respawn. The zero vector stands for
        /// "no position stored". If no Respawn tag is found, the player stays where they are.
        /// </summary>
        public void DieAndRespawn()
        {
            // unsure about the next line, if we want to keep the position or not
            if (lastBreathingPosition != new Vector3(0, 0, 0))
            {
                GetComponent<PlayerMainController>().SetPlayerPlacement(lastBreathingPosition, Quaternion.identity);
            }
            else
            {
                // otherwise, get object with Home made tag
                HomemadeTag[] tagsInOrder = FindObjectsOfType<HomemadeTag>();
                foreach (HomemadeTag thisTag in tagsInOrder)
                {
                    if (thisTag.GetHomemadeTag() == DataConfig.HomemadeTag.Respawn)
                    {
                        Vector3 respawnObjectCenterPosition = thisTag.gameObject.GetComponent<Collider>().bounds.center;
                        GetComponent<PlayerMainController>().SetPlayerPlacement(respawnObjectCenterPosition, Quaternion.identity);
                        break;
                    }
                }
            }
            // check if it's not already below minvalue ?
            if (playerGaugeHandler.GetPlayerGaugeThirst().GetValue() <= 0)
            {
                // Only gauges at zero or below are refilled: water by 50, oxygen by 20 and health
                // by 30.
                playerGaugeHandler.AddWater(50);
            }
            if (playerGaugeHandler.GetPlayerGaugeOxygen().GetValue() <= 0)
            {
                playerGaugeHandler.AddOxygen(20);
            }
            if (playerGaugeHandler.GetPlayerGaugeHealth().GetValue() <= 0)
            {
                playerGaugeHandler.AddHealth(30);
            }
        }
        void CleanOverlay()
        {
            dyingOveraly.color = new Color(dyingOveraly.color.r, dyingOveraly.color.g, dyingOveraly.color.b, 0);
        }

        public void SetLastBreathingPosition(GameObject colliderGameObject)
        {
            // Stores the centre of the collider's bounds, which DieAndRespawn later uses as the
            // respawn point.
            lastBreathingPosition = colliderGameObject.GetComponent<Collider>().bounds.center;
        }
    }
}
