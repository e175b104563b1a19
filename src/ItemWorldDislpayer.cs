/*
 * Shows item text in the world at a given position. The text is written one character at a time,
 * the widget faces a viewer and is scaled by distance, and a diamond image fills over about 20
 * frames. Hide delays the actual deactivation by 1.25 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(Canvas))]
    public class ItemWorldDislpayer : MonoBehaviour
    {
        public TextHelperOneCharAtTime textHelperOneCharAtTime;
        public Image losange;
        
        public void ShowTo(string _text, Vector3 _position, GameObject _lookingEntity)
        {
            gameObject.transform.position = _position;
            gameObject.transform.LookAt(_lookingEntity.transform);
            float distance = Vector3.Distance(_position, _lookingEntity.transform.position);
            // The scale is the distance divided by 5, clamped to the range 0.5 to 2. For example,
            // distance 1 gives 0.5 and distance 6 gives 1.2.
            float realscale = Mathf.Max(0.5f, distance / 5);

            realscale = Mathf.Min(2, realscale);

            GetComponent<RectTransform>().localScale = new Vector3(realscale, realscale, realscale);
            textHelperOneCharAtTime.StartWriting(0.03f, _text);
            losange.fillAmount = 0;
            // Cancels a RealHide still pending from an earlier Hide, so showing again within 1.25
            // seconds is not undone.
            CancelInvoke();
            enabled = true;
            gameObject.SetActive(true);
        }

        void Update()
        {
            losange.fillAmount += .05f;
            if(losange.fillAmount >= 1)
            {
                enabled = false;
            }
        }

        public void Hide()
        {
            // The string must match the RealHide method name, because Invoke looks the method up
            // by name.
            Invoke("RealHide", 1.25f);
        }

        private void RealHide()
        {
            gameObject.SetActive(false);
        }
    }
}
