/*
 * Shows a damage post-processing volume at full weight when the player is hit, then fades it out.
 * The component disables itself when idle, so Update runs only while the fade is in progress.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SpaceCraft
{
    public class PlayerView : MonoBehaviour
    {
        public Volume damageViewVolume;
        private float decreaseSpeed;


        private void Start()
        {
            damageViewVolume.weight = 0;
            enabled = false;
        }

        public void GetDamage(float _decreaseSpeed)
        {
            damageViewVolume.weight = 1;
            decreaseSpeed = _decreaseSpeed;
            enabled = true;
        }

        private void Update()
        {
            // The weight drops by decreaseSpeed per second. For example, a speed of 2 clears it in
            // 0.5 s.
            damageViewVolume.weight -= decreaseSpeed * Time.deltaTime;
            if (damageViewVolume.weight <= 0)
            {
                enabled = false;
            }
        }
    }
}
