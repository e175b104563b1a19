// Stand-in for HSVPicker (an open-source colour picker for Unity UI): the picker component, which holds the
// current colour and tells its listeners when it changes.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace HSVPicker
{
    [Serializable]
    public class ColorChangedEvent : UnityEvent<Color>
    {
    }

    public class ColorPicker : MonoBehaviour
    {
        public ColorChangedEvent onValueChanged = new ColorChangedEvent();

        private Color currentColor = Color.white;

        /// <summary>The colour picked; setting another one raises onValueChanged with it.</summary>
        public Color CurrentColor
        {
            get { return currentColor; }
            set
            {
                if (currentColor == value)
                {
                    return;
                }
                currentColor = value;
                onValueChanged.Invoke(currentColor);
            }
        }
    }
}
