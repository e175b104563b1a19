/*
 * Scrolls a compass strip texture with the player's yaw, and shows it only when the active player
 * has the compass chip. SetStatus hides the image and disables this component together, so Update
 * stops running while it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class CanvasCompass : MonoBehaviour
    {
        public RawImage compass;
        GameObject player;
        bool show;

        private void Awake()
        {
            SetStatus(false);
        }

        private void OnEnable()
        {
            bool hasChip = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment().GetHasCompassChip();
            SetStatus(hasChip);
        }

        void Start()
        {
            if (player == null)
            {
                player = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject;
            }
        }

        public void SetStatus(bool _show)
        {
            compass.gameObject.SetActive(_show);
            enabled = _show;
        }

        void Update()
        {
            // Yaw becomes a horizontal texture offset: 90 degrees gives 0, and 270 degrees gives
            // 0.5.
            compass.uvRect = new Rect((player.transform.localEulerAngles.y - 90f) / 360f, 0f, 1f, 1f);
        }

    }
}
