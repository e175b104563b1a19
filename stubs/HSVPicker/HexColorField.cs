// Stand-in for HSVPicker's HexColorField: the picker's hex text field. Typing a colour (#RGB, #RRGGBB or #RRGGBBAA,
// the # optional) and ending the edit sets the picker's colour; the field shows the picker's colour as it changes.
using System.Globalization;
using TMPro;
using UnityEngine;

namespace HSVPicker
{
    [RequireComponent(typeof(TMP_InputField))]
    public class HexColorField : MonoBehaviour
    {
        public ColorPicker hsvpicker;
        public bool displayAlpha;

        private TMP_InputField hexInputField;

        private void Awake()
        {
            hexInputField = GetComponent<TMP_InputField>();
            hexInputField.onEndEdit.AddListener(UpdateColor);
            hsvpicker.onValueChanged.AddListener(UpdateHex);
        }

        private void OnDestroy()
        {
            hexInputField.onEndEdit.RemoveListener(UpdateColor);
            hsvpicker.onValueChanged.RemoveListener(UpdateHex);
        }

        private void UpdateHex(Color _color)
        {
            Color32 color = _color;
            hexInputField.text = displayAlpha ? string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.r, color.g, color.b, color.a)
                : string.Format("#{0:X2}{1:X2}{2:X2}", color.r, color.g, color.b);
        }

        private void UpdateColor(string _hex)
        {
            if (TryParseHex(_hex.Trim().TrimStart('#'), out Color color))
            {
                hsvpicker.CurrentColor = color;
            }
            else
            {
                Debug.Log("hex value is in the wrong format, valid formats are: #RGB, #RGBA, #RRGGBB and #RRGGBBAA (# is optional)");
            }
        }

        private static bool TryParseHex(string _hex, out Color _color)
        {
            _color = Color.white;
            if (_hex.Length == 3 || _hex.Length == 4)
            {
                string doubled = "";
                foreach (char c in _hex)
                {
                    doubled += new string(c, 2);
                }
                _hex = doubled;
            }
            if ((_hex.Length != 6 && _hex.Length != 8) || !uint.TryParse(_hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return false;
            }
            if (_hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            _color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }
    }
}
