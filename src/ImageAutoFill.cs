/*
 * Repeatedly fills a UI Image from empty to full and wraps back to empty. It runs only if
 * autoStart is set or StartAutoFill is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(Image))]
    public class ImageAutoFill : MonoBehaviour
    {
        public bool autoStart;
        public float speedFill;
        Image image;

        // Start is called before the first frame update
        public void Start()
        {
            // Update stays off unless autoStart is set.
            enabled = false;

            if (autoStart)
            {
                enabled = true;
            }
        }


        // Update is called once per frame
        void Update()
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }

            // The step is added once per frame and is not scaled by deltaTime, so the fill rate
            // depends on the frame rate.
            image.fillAmount += speedFill;

            // Image clamps fillAmount to the range 0 to 1. With speedFill 0.3 the values go 0.3,
            // 0.6, 0.9, then 1 after clamping, and then reset to 0.
            if (image.fillAmount >= 1)
            {
                image.fillAmount = 0;
            }
        }


        public void StartAutoFill(float _speedFill)
        {
            enabled = true;
        }
    }
}
