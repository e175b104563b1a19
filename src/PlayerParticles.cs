/*
 * Plays weather and footstep dust effects around the player. Rain emission rate is set directly
 * from outside. Ground dust is driven by a coroutine that checks every half second whether dust is
 * enabled and the player is on terrain. When both hold, it spawns a short-lived dust burst at the
 * ground hit point and keeps a front dust effect playing.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerParticles : MonoBehaviour
    {
        public ParticleSystem rainParticles;
        public ParticleSystem dustParticles;
        public ParticleSystem dustParticlesFront;
        PlayerGroundRelation playerGroundRelation;
        bool spawnDustOnGround;

        void Start()
        {
            StartCoroutine(SpawnDustOnGround());
            playerGroundRelation = GetComponent<PlayerGroundRelation>();
        }

        public void SetRainParticlesEmission(float _emissionNumber)
        {
            var em = rainParticles.emission;
            em.rateOverTime = _emissionNumber;
            // The rain object is shown only for rates above 20, so 20 hides it and 21 shows it.
            rainParticles.gameObject.SetActive(_emissionNumber > 20);
        }

        public void SetGroundDustStatus(bool _spawnDust)
        {
            spawnDustOnGround = _spawnDust;
        }
        System.Collections.IEnumerator SpawnDustOnGround()
        {
            while (true)
            {
                if (spawnDustOnGround && playerGroundRelation.GetIsOnTerrain())
                {
                    // Each burst is destroyed after 8 seconds, so at one spawn per 0.5 s up to
                    // about 16 can exist at once.
                    Destroy(Instantiate(dustParticles, playerGroundRelation.GetGroundHit(), Quaternion.identity).gameObject, 8);

                    if (spawnDustOnGround && !dustParticlesFront.isPlaying)
                    {
                        dustParticlesFront.Play();
                    }
                }
                else if (!spawnDustOnGround)
                {
                    // The front effect stops only when dust is switched off, not when the player
                    // leaves terrain.
                    dustParticlesFront.Stop();
                }

                yield return new WaitForSeconds(0.5f);
            }

        }
    }
}
