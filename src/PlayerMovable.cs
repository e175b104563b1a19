/*
 * Turns stored inputs into CharacterController motion each frame. The input setters only record
 * the latest move, run and jump values. Update combines them with the speed modifiers and the
 * current mode into a horizontal velocity and a vertical velocity that carries across frames.
 * Modes are checked in order (fly, swimming, grounded, jetpack, falling), and the first that
 * applies decides vertical movement.
 */
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Moves the player through its CharacterController from the inputs PlayerInputDispatcher pushes:
    /// walk, run, jump, jetpack, fly mode, swimming and unstuck.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class PlayerMovable : MonoBehaviour
    {
        [Header("Speeds")]
        public float moveSpeed = 5f;
        public float runMultiplier = 1.6f;
        public float jumpSpeed = 6f;
        public float gravity = 12f;
        public float flySpeed = 12f;
        public float jetpackSpeed = 6f;
        [Tooltip("Speed multiplier while swimming")]
        public float swimFactor = 0.6f;
        public float maximumFallVelocity = 30f;
        public float unstuckHeight = 2f;

        [Header("Body")]
        public float PlayerHeight = 1.7f;

        private CharacterController characterController;
        private PlayerCanAct playerCanAct;
        private Vector2 moveInput;
        private bool runInput, jumpInput, jumpWasHeld;
        private float verticalVelocity;
        private float moveSpeedChangePercentage;
        private float jetpackFactor;
        private bool flyMode, autoRun, isInNoFlyZone, isSwimming;

        private void Start()
        {
            characterController = GetComponent<CharacterController>();
            playerCanAct = GetComponent<PlayerCanAct>();
        }

        private void Update()
        {
            if (characterController == null) { return; }
            // Without a PlayerCanAct the player can always move. When movement is refused, move
            // and jump input are zeroed but gravity still applies.
            bool canMove = playerCanAct == null || playerCanAct.GetCanMove();
            Vector2 input = canMove ? moveInput : Vector2.zero;
            bool jump = canMove && jumpInput;
            // With autorun the player runs by default and holding the run input walks.
            bool running = autoRun ? !runInput : runInput;
            // Example: moveSpeed 5, a 20 percent change and running give 5 × 1.2 × 1.6 = 9.6 units
            // per second.
            float speed = moveSpeed * (1f + moveSpeedChangePercentage / 100f) * (running ? runMultiplier : 1f);
            Vector3 horizontal = (transform.right * input.x + transform.forward * input.y) * speed;

            if (GetFlyMode())
            {
                verticalVelocity = jump ? flySpeed : 0f;
                // Rescales walking speed to flySpeed, turning 5 into 12 with the defaults, while
                // the percentage and run multiplier still apply.
                horizontal *= flySpeed / moveSpeed;
            }
            else if (isSwimming)
            {
                horizontal *= swimFactor;
                // Sinking is capped at jumpSpeed × swimFactor, 3.6 with the defaults, and holding
                // jump rises at that same speed.
                verticalVelocity = jump ? jumpSpeed * swimFactor : Mathf.Max(verticalVelocity - gravity * swimFactor * Time.deltaTime, -jumpSpeed * swimFactor);
            }
            else if (characterController.isGrounded && verticalVelocity <= 0f)
            {
                // A new press is needed for each jump, holding it does not bounce.
                verticalVelocity = jump && !jumpWasHeld ? jumpSpeed : -1f;
            }
            else if (jump && jetpackFactor > 0f)
            {
                // Eases toward jetpackSpeed × jetpackFactor at twice gravity per second rather
                // than jumping to it, so a falling player brakes first.
                verticalVelocity = Mathf.MoveTowards(verticalVelocity, jetpackSpeed * jetpackFactor, gravity * 2f * Time.deltaTime);
            }
            else
            {
                // Free fall gains gravity per second until it reaches -maximumFallVelocity.
                verticalVelocity = Mathf.Max(verticalVelocity - gravity * Time.deltaTime, -maximumFallVelocity);
            }
            // Recorded after the branches so next frame's grounded check knows whether jump was
            // already held.
            jumpWasHeld = jump;
            // Velocities are per second, so the sum is scaled by frame time.
            characterController.Move((horizontal + Vector3.up * verticalVelocity) * Time.deltaTime);
        }

        public void InputOnMove(Vector2 _value)
        {
            // Clamping keeps diagonal input from exceeding full speed: (1, 1) becomes about (0.71,
            // 0.71).
            moveInput = Vector2.ClampMagnitude(_value, 1f);
        }

        public void InputOnRun(float _value)
        {
            runInput = _value > 0f;
        }

        public void InputOnJump(float _value)
        {
            jumpInput = _value > 0f;
        }

        public void InputOnUnstuck()
        {
            // The controller is disabled around the teleport, since an enabled CharacterController
            // can override a direct position change. Zeroing vertical velocity stops any
            // accumulated fall.
            characterController.enabled = false;
            transform.position += Vector3.up * unstuckHeight;
            characterController.enabled = true;
            verticalVelocity = 0f;
        }

        public void SetMoveSpeed(float _moveSpeed)
        {
            moveSpeed = _moveSpeed;
        }

        public void SetMoveSpeedChangePercentage(float _percentage)
        {
            moveSpeedChangePercentage = _percentage;
        }

        public void SetJetpackFactor(float _factor)
        {
            jetpackFactor = _factor;
        }

        public void SetFlyMode(bool _flyMode)
        {
            flyMode = _flyMode;
        }

        public void ToggleFlyMode()
        {
            SetFlyMode(!flyMode);
        }

        public bool GetFlyMode()
        {
            // A no-fly zone suspends fly mode without clearing the flag, so flying resumes on
            // leaving the zone.
            return flyMode && !isInNoFlyZone;
        }

        public void SetAutoRun(bool _autoRun)
        {
            autoRun = _autoRun;
        }

        public void SetIsInNoFlyZone(bool _isInNoFlyZone)
        {
            isInNoFlyZone = _isInNoFlyZone;
        }

        public void IsSwimming(bool _isSwimming)
        {
            isSwimming = _isSwimming;
        }

        public float GetMaximumFallVelocity()
        {
            return maximumFallVelocity;
        }
    }
}
