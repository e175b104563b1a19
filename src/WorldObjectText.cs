/*
 * Links a world object's text to an on-screen TextMeshPro label. SetWorldObjectForText must come
 * first, since SetText ignores calls until a world object is set. SetText swaps empty or null text
 * for textWhenNull, cleans it for JSON, and writes the same string to the field, the label and the
 * world object.
 */
using UnityEngine;
using TMPro;
namespace SpaceCraft
{
    public class WorldObjectText : MonoBehaviour
    {
        // Id
        private WorldObject worldObject;
        // Container for text in game
        private string associatedText;
        public string textWhenNull = "...";
        public TextMeshProUGUI textContainer;
        public void SetWorldObjectForText(WorldObject _worldObjectAssociated)
        {
            worldObject = _worldObjectAssociated;
            SetText(worldObject.GetText());
        }
        public string GetText()
        {
            return associatedText;
        }
        public bool GetTextIsSet()
        {
            // Only the literal "..." counts as a placeholder; if textWhenNull is changed in the
            // inspector, the substitute text is reported as set.
            return associatedText != "" && associatedText != null && associatedText != "...";
        }
        public void SetText(string _text)
        {
            if (worldObject == null)
            {
                return;
            }
            if (_text == "" || _text == null)
            {
                _text = textWhenNull;
            }
            // Cleaning happens after the empty check, so a string that cleans down to empty is
            // still stored.
            _text = JSONExport.CleanStringForInsertInJson(_text);
            associatedText = _text;
            textContainer.text = _text;
            worldObject.SetText(_text);
        }
    }
}
