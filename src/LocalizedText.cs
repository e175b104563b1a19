/*
 * Writes the translation for textId into a TextMeshProUGUI on the same object, or into a legacy UI
 * Text if there is none. This happens on Awake and again whenever UpdateTranslation is called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class LocalizedText : MonoBehaviour
    {

        public string textId;
        void Awake()
        {
            textId = textId.Trim();
            UpdateTranslation();
        }

        public void UpdateTranslation()
        {
            if (textId == null || textId == "") return;
            string str = Localization.GetLocalizedString(textId);
            // An empty result, such as one for an unknown code, leaves the existing text as it is.
            if (str != null && str != "")
            {
                TextMeshProUGUI textMesh = GetComponent<TextMeshProUGUI>();
                if (textMesh != null)
                {
                    textMesh.text = str;
                }
                else
                {
                    Text text = GetComponent<Text>();
                    if (text != null)
                    {
                        text.text = str;
                    }
                }
            }
        }
    }
}
