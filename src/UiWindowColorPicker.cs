/*
 * Edits the color of one world object through a child color picker. OnOpen finds the picker once
 * and caches it. SetColorWorldObject then seeds the picker with the object's color and writes
 * every change back to that object, so it must be called after OnOpen.
 */
using HSVPicker;
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowColorPicker : UiWindow
    {
        private ColorPicker colorPicker;
        
        public override DataConfig.UiType GetUiIdentifier()
        {
            // Asking for the identifier also turns post-processing off for this window.
            shouldDisplayPostProcessLayer = false;
            uiIdentifier = DataConfig.UiType.ColorPicker;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            if (colorPicker == null) colorPicker = gameObject.GetComponentInChildren<ColorPicker>();
            base.OnOpen();
        }

        /// <summary>
        /// worldObject to redirect new color data to
        /// </summary>
        /// <param name="_worldObjectColor"></param>
        public void SetColorWorldObject(WorldObjectColor _worldObjectColor)
        {
            // Drops listeners bound to a previous target so that edits reach only this object.
            colorPicker.onValueChanged.RemoveAllListeners();
            colorPicker.CurrentColor = _worldObjectColor.GetColor();
            colorPicker.onValueChanged.AddListener(color =>
            {
                // Alpha is forced to 1, so every written color is opaque.
                color.a = 1;
                _worldObjectColor.SetColor(color);
            });
        }

        public override void OnClose()
        {
            base.OnClose();
        }
    }
}
