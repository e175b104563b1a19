/*
 * Shakes the player's child camera by jittering its local position each frame while shaking is on,
 * and can let the strength decay to zero. SetShaking starts or stops the shake. Its three-argument
 * form scales the strength by the sensitivity from the general game options. Entering a trigger
 * tagged StopCameraShaking also stops it.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerCameraShake : MonoBehaviour
    {
        private float shakeValue, shakeSensitivity;
        private bool previousWasPositiv = false;
        private Camera camera;
        private Vector3 originalCamPosition;
        private bool isShaking;
        private float decreaseValue;

        private void Start()
        {
            camera = gameObject.GetComponentInChildren<Camera>();
            if (camera == null)
            {
                enabled = false;
                return;
            }
            originalCamPosition = camera.transform.localPosition;
            SetShakeSensitivity(GameOptionsUtility.GameOption.Get<GameOptionsUtility.GeneralOption>().shakeSensitivity);
        }

        // Update is called once per frame
        void Update()
        {
            if (isShaking)
            {
                // The sign alternates each frame, but each offset is added to the current
                // position, so drift can build until the next snap back.
                previousWasPositiv = !previousWasPositiv;
                Vector3 currentCamPosition = camera.transform.localPosition;
                float xPosition = Random.Range(0, shakeValue);
                float yPosition = Random.Range(0, shakeValue);
                if (!previousWasPositiv) xPosition *= -1;
                if (!previousWasPositiv) yPosition *= -1;
                camera.transform.localPosition = new Vector3(currentCamPosition.x + xPosition, currentCamPosition.y + yPosition, currentCamPosition.z);
                // Int Range(0, 10) yields 0 to 9, so about one frame in ten snaps back to the rest
                // position.
                if (Random.Range(0, 10) > 8)
                {
                    camera.transform.localPosition = originalCamPosition;
                }

                if (decreaseValue > 0 && shakeValue > 0)
                {
                    // Linear decay per second. For example, strength 1 with a decrease of 0.5
                    // stops after two seconds.
                    shakeValue -= decreaseValue * Time.deltaTime;
                }

                if (shakeValue <= 0)
                {
                    isShaking = false;
                    camera.transform.localPosition = originalCamPosition;
                }

            }
        }

        /// <summary>
        /// Keeps the current strength. If decay has already reached zero, the next frame turns
        /// shaking off again.
        /// </summary>
        public void SetShaking(bool _isShaking)
        {
            isShaking = _isShaking;
        }

        public void SetShaking(bool _isShaking, float _shakeValue, float _decreaseValue = 0f)
        {
            isShaking = _isShaking;
            shakeValue = _shakeValue * shakeSensitivity;
            decreaseValue = _decreaseValue;
        }

        public void SetShakeSensitivity(float _sensitivity)
        {
            shakeSensitivity = _sensitivity;
        }

        private void OnTriggerEnter(Collider other)
        {
            HomemadeTag homemadeTag = other.GetComponent<HomemadeTag>();
            if (homemadeTag != null && homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.StopCameraShaking)
            {
                isShaking = false;
            }
        }
    }
}
