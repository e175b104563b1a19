/*
 * A saved terrain layer: its id, base and custom colors as strings, and an int lerp value for each
 * of those colors.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableTerrainLayer
	{
		public JsonableTerrainLayer(string _layerId, string _colorBase, string _colorCustom, int _colorBaseLerp, int _colorCustomLerp)
		{
			this.layerId = _layerId;
			this.colorBase = _colorBase;
			this.colorCustom = _colorCustom;
			this.colorBaseLerp = _colorBaseLerp;
			this.colorCustomLerp = _colorCustomLerp;
		}

		public string layerId;

		public string colorBase;

		public string colorCustom;

		public int colorBaseLerp;

		public int colorCustomLerp;
	}
}
