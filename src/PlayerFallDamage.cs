/*
 * Deals fall damage to the player. Each frame it remembers the last grounded position. It arms
 * damage when the player falls at least at PlayerMovable's maximum fall velocity while more than
 * distanceMinForDamage below that point. It applies damage on the next grounded frame.
 */
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(PlayerMovable))]
    public class PlayerFallDamage : MonoBehaviour
    {
        public int fallDamage;

        private CharacterController characterController;
        private PlayerGaugesHandler playerGaugesHandler;
        private PlayerView playerView;
        private PlayerAudio playerAudio;
        /// <summary>
        /// Vertical drop in world units, measured from the last grounded position, that must be
        /// exceeded before damage can arm.
        /// </summary>
        private float distanceMinForDamage = 25;
        private float maximumFallVelocity;
        private bool shouldBeHurt;
        private Vector3 lastGroundedPlace;

        // Start is called before the first frame update
        public void Start()
        {
            characterController = this.GetComponent<CharacterController>();
            playerGaugesHandler = this.GetComponent<PlayerGaugesHandler>();
            this.maximumFallVelocity = this.GetComponent<PlayerMovable>().GetMaximumFallVelocity();
            this.playerView = this.GetComponent<PlayerView>();
            this.playerAudio = this.GetComponent<PlayerAudio>();
        }

        // Update is called once per frame
        void Update()
        {
            if (characterController.isGrounded)
            {
                lastGroundedPlace = gameObject.transform.position;
            }

            // Vertical speed is compared by magnitude against the maximum fall velocity read in
            // Start.
            bool playerMadeHugeFall = Mathf.Abs(characterController.velocity.y) >= maximumFallVelocity;
            // Positive when the player is below the last grounded point; e.g. grounded at y 40 and
            // now at y 10 gives 30, which exceeds 25.
            float fallDistance = lastGroundedPlace.y - gameObject.transform.position.y;

            bool isFallHigherThanTolerated = fallDistance > distanceMinForDamage;
            // Both conditions must hold in the same frame; once armed, shouldBeHurt stays set
            // until a grounded frame.
            if (playerMadeHugeFall & isFallHigherThanTolerated)
            {
                this.shouldBeHurt = true;
            }

            // Should be hurt but is grounded
            if (this.shouldBeHurt && characterController.isGrounded)
            {
                // fallDamage is negated so AddHealth lowers health by a fixed amount, whatever the
                // fall height.
                this.playerGaugesHandler.AddHealth((this.fallDamage * -1));
                this.playerView.GetDamage(0.75f);
                this.playerAudio.PlayFallDamage();
                this.shouldBeHurt = false;
            }
        }

        /// <summary>
        /// Makes the current position the new reference and clears any armed damage, so a sudden
        /// vertical displacement is not counted as a fall.
        /// </summary>
        public void ResetLastGroundPlace()
        {
            this.lastGroundedPlace = gameObject.transform.position;
            this.shouldBeHurt = false;
        }
    }
}
