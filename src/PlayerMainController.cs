using UnityEngine;
namespace SpaceCraft
{
    /// <summary>
    /// Manages the main player controler
    /// </summary>
    public class PlayerMainController : MonoBehaviour
    {
        //getter
        /// <returns>Get player animations</returns>
        public PlayerAnimations GetAnimations()
        {
            return GetComponent<PlayerAnimations>();
        }

        /// <returns>Get player aim</returns>
        public PlayerAimController GetAimController()
        {
            return GetComponent<PlayerAimController>();
        }

        /// <returns>Get player multitool</returns>
        public PlayerMultitool GetMultitool()
        {
            return GetComponent<PlayerMultitool>();
        }

        /// <returns>Get player builder</returns>
        public PlayerBuilder GetPlayerBuilder()
        {
            return GetComponent<PlayerBuilder>();
        }

        /// <returns>Get player equipment</returns>
        public PlayerEquipment GetPlayerEquipment()
        {
            return GetComponent<PlayerEquipment>();
        }

        /// <returns>Get player gauge</returns>
        public PlayerGaugesHandler GetGaugesHandler()
        {
            return GetComponent<PlayerGaugesHandler>();
        }

        /// <returns>Get player backpack</returns>
        public PlayerBackpack GetPlayerBackpack()
        {
            return GetComponent<PlayerBackpack>();
        }

        /// <returns>Get player enabler for action</returns>
        public PlayerCanAct GetPlayerCanAct()
        {
            return GetComponent<PlayerCanAct>();
        }

        /// <returns>Get player audio</returns>
        public PlayerAudio GetPlayerAudio()
        {
            return GetComponent<PlayerAudio>();
        }

        /// <returns>Get player status</returns>
        public PlayerStatus GetPlayerStatus()
        {
            return GetComponent<PlayerStatus>();
        }

        /// <returns>Get player lookable</returns>
        public PlayerLookable GetPlayerLookable()
        {
            return GetComponent<PlayerLookable>();
        }

        /// <returns>Get player moover</returns>
        public PlayerMovable GetPlayerMovable()
        {
            return GetComponent<PlayerMovable>();
        }

        /// <returns>Get player particles</returns>
        public PlayerParticles GetPlayerParticles()
        {
            return GetComponent<PlayerParticles>();
        }

        /// <returns>Get player camera shaker</returns>
        public PlayerCameraShake GetPlayerCameraShake()
        {
            return GetComponent<PlayerCameraShake>();
        }

        /// <returns>Get player gauge handler</returns>
        public PlayerGaugesHandler GetPlayerGaugesHandler()
        {
            return GetComponent<PlayerGaugesHandler>();
        }

        /// <returns>Get player surrondigns</returns>
        public PlayerVegetationAround GetPlayerVegetationAround()
        {
            return GetComponent<PlayerVegetationAround>();
        }

        /// <returns>Get player view</returns>
        public PlayerView GetPlayerView()
        {
            return GetComponent<PlayerView>();
        }

        /// <returns>Get player direct environment</returns>
        public PlayerDirectEnvironment GetPlayerDirectEnvironment()
        {
            return GetComponent<PlayerDirectEnvironment>();
        }

        /// <returns>Get player input dispatcher</returns>
        public PlayerInputDispatcher GetPlayerInputDispatcher()
        {
            return GetComponent<PlayerInputDispatcher>();
        }

        /// <returns>Get player performances</returns>
        public PlayerPerformances GetPlayerPerformances()
        {
            return GetComponent<PlayerPerformances>();
        }

        /// <returns>Get player larvae around</returns>
        public PlayerLarvaeAround GetPlayerLarvaeAround()
        {
            return GetComponent<PlayerLarvaeAround>();
        }

        /// <returns>Get player effects</returns>
        public PlayerEffects GetPlayerEffects()
        {
            return GetComponent<PlayerEffects>();
        }

        /// <summary>
        /// Order matters: transforms are synced before the livable and disabler checks so they see
        /// the new position.
        /// </summary>
        public void SetPlayerPlacement(Vector3 _position, Quaternion _rotation)
        {
            transform.position = _position;
            transform.rotation = _rotation;
            // Without the sync, physics could still hold the old position and trigger callbacks
            // would fire after this code.
            Physics.SyncTransforms(); //will eventually sync all changes before the function is called to solve issue where the code is executed before the trg_exit event of the return pad fence
            var _fallDamageManger = GetComponent<PlayerFallDamage>();
            if (_fallDamageManger != null)
            {
                // Reset after the teleport so the jump isn't treated as a fall.
                _fallDamageManger.ResetLastGroundPlace();
            }
            GetComponent<PlayerDirectEnvironment>().VerifyLivableColliders();
            Managers.GetManager<DisablerManager>().ForceCheckAllDisablers();
        }
    }
}
