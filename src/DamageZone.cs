/*
 * Hurts the player repeatedly while they stay inside this trigger box. Entering starts a coroutine
 * that damages at once and then every damageHitInterval seconds, and leaving stops every coroutine
 * on the component. Each hit subtracts damagePerHit health, shows the damage effect and plays an
 * optional sound. Player components are cached in static fields shared by all zones.
 */
namespace SpaceCraft 
{
    using System.Collections;
    using UnityEngine;

    [RequireComponent(typeof(BoxCollider))]
    public class DamageZone : MonoBehaviour
    {
        public int damagePerHit;
        public float damageHitInterval;
        public AudioClip audioOnDamage;
        /// <summary>
        /// When set, the zone itself kills and respawns the player once health is zero or below.
        /// </summary>
        public bool instantDeath;

        private bool playerIsInside;

        private static PlayerGaugesHandler playerGaugesHandler;
        private static PlayerView playerView;
        private static PlayerAudio playerAudio;
        private static PlayerStatus playerStatus;

        /// <summary>
        /// Fills the static cache on first use; only playerGaugesHandler is checked, so all four
        /// fields are treated as set together.
        /// </summary>
        private void Init()
        {
            if (playerGaugesHandler == null)
            {
                playerGaugesHandler = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetGaugesHandler();
                playerView = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerView();
                playerAudio = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerAudio();
                playerStatus = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerStatus();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<PlayerMainController>() != null)
            {
                // Each enter starts its own coroutine, and the exit handler's StopAllCoroutines
                // ends all of them together.
                this.StartCoroutine(this.ApplyPlayerDamage(this.damageHitInterval));
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<PlayerMainController>() != null)
            {
                this.StopAllCoroutines();
            }
        }

        private IEnumerator ApplyPlayerDamage(float timeRepeat)
        {
            while (true)
            {
                this.Init();
                // A gauge drain modifier of exactly zero skips damage but keeps the loop running,
                // so a changed setting applies on the next tick.
                if (Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetModifierGaugeDrain() != 0f)
                {
                    playerGaugesHandler.AddHealth(this.damagePerHit * -1);
                    playerView.GetDamage(0.75f);
                    if (this.audioOnDamage != null)
                    {
                        playerAudio.PlayPlayerSound(this.audioOnDamage);
                    }
                    if (playerGaugesHandler.GetPlayerGaugeHealth().GetValue() <= 0f && this.instantDeath)
                    {
                        // The loop ends after death, so damage resumes only when a new enter event
                        // starts it again.
                        playerStatus.DieAndRespawn();
                        this.StopAllCoroutines();
                    }
                }
                
                // The wait comes after the damage, so the first hit lands on the frame the player
                // enters.
                yield return new WaitForSeconds(timeRepeat);
            }
        }

    }
}
