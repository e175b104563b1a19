// Stand-in for TMPro.TMP_Dropdown (TextMesh Pro is not available here): the dropdown of DropdownBase with a TMP_Text
// caption.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : DropdownBase<TMP_Text>
    {
        protected TMP_Dropdown()
        {
        }

        protected override void SetText(TMP_Text _label, string _text)
        {
            _label.text = _text;
        }
    }
}
