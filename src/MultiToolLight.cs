/*
 * Holds two tool lights that start switched off; SetLightStatus toggles the tier 2 light for tier
 * 2 and the tier 1 light for any other tier value.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class MultiToolLight : MonoBehaviour
    {       
        public GameObject toolLightT1;
        public GameObject toolLightT2;
       
        void Start()
        {
            toolLightT1.SetActive(false);
            toolLightT2.SetActive(false);
        }

        public void SetLightStatus(bool _isOn, int _lightTier)
        {
            if (_lightTier == 2)
            {
                toolLightT2.SetActive(_isOn);
            }
            else
            {
                toolLightT1.SetActive(_isOn);
            }
        }
    }
}
