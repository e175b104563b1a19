/*
 * Describes one queued popup: its icon, its text, how many seconds PopupDisplayer keeps it
 * visible, and whether it replaces a popup already on screen.
 */
using UnityEngine;

namespace SpaceCraft
{
	public class PopupData
	{
        public Sprite icon;
        public string text;
        public float displayTime;
        public bool forceDisplayImmediate;

        public PopupData(Sprite _icon, string _text, float _displayTime, bool _forceDisplayImmediate = false)
        {
            icon = _icon;
            text = _text;
            displayTime = _displayTime;
            forceDisplayImmediate = _forceDisplayImmediate;
        }
	}
}
