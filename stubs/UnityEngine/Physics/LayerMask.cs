// Stand-in for UnityEngine.LayerMask (Unity's engine is not available here): a bit mask of layers, and a fixed
// table of the layer names (Unity's builtin ones, then the ones the game uses).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A mask with one bit per layer, convertible to and from int. Layer names come from a fixed table: Unity's builtin
    /// layers (Default 0, TransparentFX 1, Ignore Raycast 2, Water 4, UI 5), then the game's (Deconstruction 6,
    /// Sector 7, Panel 8).
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] layerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "Deconstruction", "Sector",
            "Panel", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", ""
        };

        [SerializeField]
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask _mask)
        {
            return _mask.m_Mask;
        }

        public static implicit operator LayerMask(int _value)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = _value;
            return mask;
        }

        /// <summary>The layer's number, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string _layerName)
        {
            if (string.IsNullOrEmpty(_layerName))
            {
                return -1;
            }
            return Array.IndexOf(layerNames, _layerName);
        }

        /// <summary>The mask with the bits of the named layers set; unknown names are skipped.</summary>
        public static int GetMask(params string[] _layerNames)
        {
            if (_layerNames == null)
            {
                throw new ArgumentNullException("_layerNames");
            }
            int mask = 0;
            foreach (string layerName in _layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
