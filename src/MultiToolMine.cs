/*
 * Plays mining particles and audio for the multitool. The first Mine overload starts them, copies
 * the mined object's mesh and first material onto the rock particles, and enables the component so
 * Update keeps the effects aimed at the ray hit point. The second overload stops them and disables
 * the component again.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class MultiToolMine : MonoBehaviour
    {
        public ParticleSystem particlesRocks;
        public ParticleSystem particlesRay;
        public ParticleSystem particlesImpact;
        private float mineTime = 0.8f;
        private float mineTimeReducer = 0;
        private PlayerMainController playerMainController;

        void Start()
        {
            particlesRocks.Stop();
            particlesRay.Stop();
            particlesImpact.Stop();
            playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            // Starts disabled, so no raycast runs until mining begins.
            enabled = false;
        }

        void Update()
        {
            SetParticlesOrientation();
        }

        private void SetParticlesOrientation()
        {
            if (Physics.Raycast(playerMainController.GetAimController().GetAimRay(), out RaycastHit hit))
            {
                Vector3 aimedPoint = hit.point;
                particlesImpact.transform.position = aimedPoint;
                particlesRocks.transform.position = aimedPoint;
                // The rock particles are turned toward the tool, and the ray toward the hit point.
                particlesRocks.transform.LookAt(gameObject.transform);
                particlesRay.transform.LookAt(aimedPoint);
            }
        }

        public void Mine(MeshRenderer _meshRenderer, MeshFilter _meshFilter, bool _isMining)
        {
            ParticleSystemRenderer pr = particlesRocks.GetComponent<ParticleSystemRenderer>();
            pr.mesh = _meshFilter.mesh;
            pr.material = _meshRenderer.sharedMaterials[0];
            particlesRocks.Play();
            particlesRay.Play();
            particlesImpact.Play();
            enabled = true;
            HandleAudio(true);
        }

        public void Mine(bool _isMining, bool miningComplete)
        {
            particlesRocks.Stop();
            particlesRay.Stop();
            particlesImpact.Stop();
            enabled = false;
            HandleAudio(false, miningComplete);
        }

        /// <summary>
        /// mineTimeReducer is a percentage: with 25, the 0.8 s base becomes 0.8 - 0.2 = 0.6 s.
        /// </summary>
        public float GetMineTime()
        {
            return mineTime - mineTime * mineTimeReducer / 100;
        }

        public void SetMineTimeReducer(float _mineTimeReducer)
        {
            mineTimeReducer = _mineTimeReducer;
        }
        private void HandleAudio(bool _isMining, bool miningComplete = true)
        {
            if (_isMining == true)
            {
                playerMainController.GetPlayerAudio().PlayRecolt(true, mineTimeReducer);
            }
            else
            {
                // On stop, the audio is halted only when mining was interrupted; a completed mine
                // makes no audio call.
                if (miningComplete == false)
                {
                    playerMainController.GetPlayerAudio().PlayRecolt(false, 0);
                }
            }
        }
    }
}
