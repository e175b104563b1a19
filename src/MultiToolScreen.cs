/*
 * Drives the multitool's screen. It shows a sprite for the build or deconstruct state and the
 * default sprite for any other state, shows the side arrows only when more than one state is
 * enabled, and toggles a light indicator that starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class MultiToolScreen : MonoBehaviour
    {
        public Image imageContainer;
        public Sprite illustrationDefault;
        public Sprite illustrationBuild;        
        public Sprite illustrationLight;
        public Sprite illustrationDeconstruct;
        public GameObject arrowLeft;
        public GameObject arrowRight;
        public GameObject lightContainer;
       
        private void Start()
        {
            lightContainer.SetActive(false);
        }

        public void SetState(DataConfig.MultiToolState _state)
        {
            SetImage(_state);
        }

        private void SetImage(DataConfig.MultiToolState _state)
        {
            if (_state == DataConfig.MultiToolState.Build)
            {
                imageContainer.sprite = illustrationBuild;
            }
            else if (_state == DataConfig.MultiToolState.Deconstruct)
            {
                imageContainer.sprite = illustrationDeconstruct;
            }
            else
            {
                imageContainer.sprite = illustrationDefault;
            }
        }

        /// <summary>
        /// With only one enabled state there is nothing to cycle to, so both arrows are hidden.
        /// </summary>
        public void ShowOrHideArrows(int numberOfStatesEnabled)
        {
            arrowLeft.SetActive(numberOfStatesEnabled > 1);
            arrowRight.SetActive(numberOfStatesEnabled > 1);
        }

        public void ShowLight(bool _isOn)
        {
            lightContainer.SetActive(_isOn);
        }
    }
}
