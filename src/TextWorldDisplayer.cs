/*
 * Shows text in the world at a given position, facing a viewer with the main camera's up
 * direction. Update keeps it facing the viewer and grows a diamond fill until the viewer is gone
 * or Hide is called.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    [RequireComponent(typeof(Canvas))]
    public class TextWorldDisplayer : MonoBehaviour
    {
        public TextMeshProUGUI textContainer;
        public Image losange;
        public GameObject background;

        private GameObject lookingEntity;

        public void ShowTo(string _text, Vector3 _position, GameObject _lookingEntity, bool _refreshLosange = true)
        {
            gameObject.transform.position = _position;
            // The camera's up direction keeps the text upright as the camera rolls, not only the
            // world's up direction.
            gameObject.transform.LookAt(_lookingEntity.transform, UnityEngine.Camera.main.transform.rotation * Vector3.up);
            lookingEntity = _lookingEntity;

            float distance = Vector3.Distance(_position, _lookingEntity.transform.position);
            // The scale is the distance divided by 5, clamped to the range 0.7 to 2.
            float realscale = Mathf.Max(0.7f, distance / 5);

            realscale = Mathf.Min(2, realscale);

            GetComponent<RectTransform>().localScale = new Vector3(realscale, realscale, realscale);
            
            // Passing false keeps the diamond's current fill, so the text can be refreshed without
            // restarting the animation.
            if(_refreshLosange)
            {
                losange.fillAmount = 0;
            }
            textContainer.text = _text;
            enabled = true;
            gameObject.SetActive(true);
            // The background receives the text rectangle's size as it was before the resize below.
            var sizeBack =  textContainer.GetComponent<RectTransform>().sizeDelta;
            // The width is the text's preferred width plus 0.5, with a minimum of 2.
            var newWidth = Mathf.Max(2, textContainer.preferredWidth + 0.5f);
            
            // The number of lines is the count of '<' characters in the text. For example, 3 of
            // them give a height of 0.63, and none give the minimum of 0.5.
            var nbreLines = _text.Length - _text.Replace("<", "").Length;
            var newHeight = Mathf.Max(0.5f, nbreLines * 0.21f);
            
            textContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight);
            background.GetComponent<RectTransform>().sizeDelta = sizeBack;
        }

        void Update()
        {
            if(lookingEntity == null)
            {
                enabled = false;
                return;
            }
            // Adding 0.025 per frame fills the diamond in 40 frames. It keeps running after that,
            // because only a missing viewer or Hide stops Update.
            losange.fillAmount += .025f;
            gameObject.transform.LookAt(lookingEntity.transform, UnityEngine.Camera.main.transform.rotation * Vector3.up);
        }

        public void Hide()
        {
            enabled = false;
            gameObject.SetActive(false);
        }
    }
}
