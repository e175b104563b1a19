// Stand-in for UnityEngine.TextAsset (Unity's engine is not available here): the contents of a text or binary
// file that Resources loads.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset()
            : this("")
        {
        }

        public TextAsset(string _text)
        {
            data = Encoding.UTF8.GetBytes(_text ?? "");
        }

        internal TextAsset(byte[] _bytes, string _name)
        {
            data = _bytes ?? new byte[0];
            name = _name;
        }

        /// <summary>The contents read as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])data.Clone(); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
