using GameOptionsUtility;
using UnityEngine;
namespace SpaceCraft
{
    /// <summary>
    /// Allows a script to read the look direction of the player.
    /// Different controller like mouse or gamepad can change the look direction.
    /// </summary>
    public class PlayerLookable : MonoBehaviour
    {
        [Header("Objects")]
        public Transform m_Camera;

        public Transform m_WorldCamera;

        [Header("Look")]
        public Vector2 sensitivity;

        public float gamePadLookSensitivity;

        public float PitchSpeed;

        public float TurnSpeed;

        public float MaxPitch;

        public bool isIntro;

        float m_Pitch; // vertical angle that we 'accumulate' from our pitch slider

        Vector2 mouseDelta;

        Vector2 smoothMouse;

        Camera camera;

        Camera worldCamera;

        PlayerCanAct playerCanAct;

        bool invertMouseAxisX;

        bool invertMouseAxisY;

        bool cameraSmoothingActivated;

        public void Start()
        {
            smoothMouse = new Vector2(mouseDelta.x, mouseDelta.y);
            playerCanAct = GetComponent<PlayerCanAct>();
            camera = m_Camera.gameObject.GetComponent<Camera>();
            worldCamera = m_WorldCamera.gameObject.GetComponent<Camera>();
            // Disabled by default so Update doesn't also rotate; input drives rotation directly
            // unless smoothing is turned on.
            enabled = false;

            SetSensitivity(GameOption.Get<ControlOption>().mouseSensitivity);
            SetGamepadSensitivity(GameOption.Get<ControlOption>().gamepadSensitivity);
            SetInvertMouseAxis(GameOption.Get<ControlOption>().mouseAxisX, GameOption.Get<ControlOption>().mouseAxisY);
            SetFov(GameOption.Get<ControlOption>().fov);
        }
        // Called when  the value is loaded or a value is changed in the inspector (Called in the editor only).
        public void OnValidate()
        {
            if (m_Camera != null)
            {
                m_Camera.transform.localPosition = new Vector3(0f, GetComponent<PlayerMovable>().PlayerHeight, 0f);
            }
        }
        public void UpdateRotation()
        {
            // The stored delta is scaled into a local copy, so the scale isn't compounded
            // across frames.
            Vector2 scaledDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * 3, sensitivity.y * 3));
            // With smoothing off the factor is 1/3, so each step covers a third of the gap to the
            // target.
            smoothMouse.x = Mathf.Lerp(smoothMouse.x, scaledDelta.x, smoothingValue / 3);
            smoothMouse.y = Mathf.Lerp(smoothMouse.y, scaledDelta.y, smoothingValue / 3);

            // Calculate the new camera angles
            m_Pitch = Mathf.Clamp(m_Pitch - 0.02f * PitchSpeed * smoothMouse.y, -MaxPitch, MaxPitch); // 0.02f = Time.fixedDeltaTime, but here we use a constant as it causes less lags and because we do not want to take in acount the real time here

            // Apply the rotation to the camera
            m_Camera.transform.localEulerAngles = new Vector3(m_Pitch, 0, 0);

            //rotate player with camera
            if (!isIntro)
            {
                transform.Rotate(transform.up, 0.02f * TurnSpeed * smoothMouse.x); // 0.02f = Time.fixedDeltaTime, but here we use a constant as it causes less lags and because we do not want to take in acount the real time here
            }
            else
            {
                // During the intro, full turn speed applies only between 180 and 350 degrees of
                // yaw; elsewhere turning is slowed to 0.003.
                if (transform.eulerAngles.y > 180 && transform.eulerAngles.y < 350)
                {
                    transform.Rotate(transform.up, 0.02f * TurnSpeed * smoothMouse.x); // 0.02f = Time.fixedDeltaTime, but here we use a constant as it causes less lags and because we do not want to take in acount the real time here
                }
                else
                    transform.Rotate(transform.up, 0.003f * TurnSpeed * smoothMouse.x);
            }
        }
        private void Update()
        {
            if (playerCanAct.GetCanMove() == false)
            {
                return;
            }
            UpdateRotation();
        }
        public void InputOnLookDirection(Vector2 value, bool _isController = false)
        {
            // Gamepad values are scaled before inversion; mouse deltas skip this.
            if (_isController)
                value *= gamePadLookSensitivity;
            mouseDelta.x = invertMouseAxisX ? value.x * -1 : value.x;
            mouseDelta.y = invertMouseAxisY ? value.y * -1 : value.y;

            // The delta is stored before this check, so a blocked player keeps the latest value
            // for the smoothed Update path.
            if (playerCanAct.GetCanMove() == false)
            {
                return;
            }
            if (m_Camera == null)
            {
                return;
            }
            // Without smoothing the rotation is applied right away per input event; with it Update
            // applies it each frame.
            if (cameraSmoothingActivated == false)
            {
                UpdateRotation();
            }
        }

        float smoothingValue = 1;
        public void ToggleCameraSmoothing()
        {
            cameraSmoothingActivated = !cameraSmoothingActivated;
            // Enabling the component is what makes Update run the smoothed rotation.
            enabled = cameraSmoothingActivated;
            smoothingValue = cameraSmoothingActivated ? 0.075f : 1;
        }
        public void SetSensitivity(float _sensitivity)
        {
            sensitivity = new Vector2(_sensitivity, _sensitivity);
        }
        public void SetGamepadSensitivity(float _sensitivity)
        {
            gamePadLookSensitivity = _sensitivity;
        }
        public void SetInvertMouseAxis(bool _invertAxisX, bool _invertAxisY)
        {
            invertMouseAxisX = _invertAxisX;
            invertMouseAxisY = _invertAxisY;
        }
        /// <summary>
        /// Both cameras get the same FOV so the world UI camera stays aligned with the main view.
        /// </summary>
        public void SetFov(float _fov)
        {
            if (camera != null)
            {
                camera.fieldOfView = _fov;
            }
            if (worldCamera != null)
            {
                worldCamera.fieldOfView = _fov;
            }
        }
    }
}
