// Stand-in for UnityEngine.UI.Dropdown (Unity's engine is not available here): the dropdown of DropdownBase with a
// Text caption.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : DropdownBase<Text>
    {
        protected Dropdown()
        {
        }

        protected override void SetText(Text _label, string _text)
        {
            _label.text = _text;
        }
    }
}
