/*
 * Places an icon in the world at a position, turns it toward a viewer and scales it by distance.
 * Each frame it then fills the icon until it is full.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(Canvas))]
    public class IconWorldDisplayer : MonoBehaviour
    {
        public Image iconContainer;
        public Sprite iconDeconstruct;

        public void ShowIcon(Vector3 _position, GameObject _lookingEntity, Sprite _iconToShow)
        {
            gameObject.transform.position = _position;
            gameObject.transform.LookAt(_lookingEntity.transform);
            float distance = Vector3.Distance(_position, _lookingEntity.transform.position);
            // The scale is the distance divided by 5, clamped to the range 0.7 to 2. A distance of
            // 2 gives 0.7, 7.5 gives 1.5, and 20 gives 2.
            float realscale = Mathf.Max(0.7f, distance / 5);

            realscale = Mathf.Min(2, realscale);

            GetComponent<RectTransform>().localScale = new Vector3(realscale, realscale, realscale);
            // If no sprite is given, the deconstruct icon is used.
            iconContainer.sprite = _iconToShow != null ? _iconToShow : iconDeconstruct;
            gameObject.SetActive(true);
            iconContainer.fillAmount = 0;
            // Cancels any pending Invoke calls on this component before Update is re-enabled to
            // run the fill.
            CancelInvoke();
            enabled = true;
        }

        void Update()
        {
            // Adding 0.05 per frame fills the icon in 20 frames. Update then switches itself off.
            iconContainer.fillAmount += .05f;
            if(iconContainer.fillAmount >= 1)
            {
                enabled = false;
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
