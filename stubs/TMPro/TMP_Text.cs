// Stand-in for TMPro.TMP_Text and TextMeshProUGUI (TextMesh Pro is not available here): hold the text they show
// (rich-text tags and all), its size and color; GetParsedText gives the text without the tags.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex tagPattern = new Regex(
            @"</?(?:b|i|u|s|color|size|font|align|alpha|mark|sup|sub|link|style|nobr|voffset|indent|line-height|line-indent|cspace|mspace|pos|margin|margin-left|margin-right|rotate|lowercase|uppercase|smallcaps|allcaps|width|space|gradient|material|sprite|font-weight)(?:=[^<>]*|\s[^<>]*)?>|<#[0-9a-fA-F]{3,8}>",
            RegexOptions.IgnoreCase);
        private static readonly Regex lineBreakPattern = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase);

        [TextArea(5, 10)] [SerializeField] protected string m_text = "";
        [SerializeField] protected float m_fontSize = 36f;

        protected TMP_Text()
        {
        }

        /// <summary>The text as set, rich-text tags included.</summary>
        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public void SetText(string _sourceText)
        {
            text = _sourceText;
        }

        /// <summary>The text as it reads on screen: rich-text tags removed, &lt;br&gt; as a line break.</summary>
        public string GetParsedText()
        {
            string shown = m_text ?? "";
            shown = lineBreakPattern.Replace(shown, "\n");
            return tagPattern.Replace(shown, "");
        }

        /// <summary>
        /// The width the text needs. The stand-in has no font metrics, so each character of the longest line counts
        /// half the font size.
        /// </summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in GetParsedText().Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * m_fontSize * 0.5f;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
        protected TextMeshProUGUI()
        {
        }
    }
}
