/*
 * A world object as stored in a save. Short field names keep each JSON entry small. The
 * constructor maps its descriptive parameters onto them, for example _groupId to gId and
 * _linkedInventoryId to liId. A set value of 0 is stripped from the file text.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableWorldObject
	{
		public JsonableWorldObject(int _id, string _groupId, int _linkedInventoryId, string _linkedGroupsId, string _position, string _rotation, string _color, string _text, int _wear, string _panels, int _growth, int _setting)
		{
			this.id = _id;
			this.gId = _groupId;
			this.liId = _linkedInventoryId;
			this.liGrps = _linkedGroupsId;
			this.pos = _position;
			this.rot = _rotation;
			this.color = _color;
			this.text = _text;
			this.wear = _wear;
			this.pnls = _panels;
			this.grwth = _growth;
			this.set = _setting;
		}

		public int id;

		public string gId;

		public int liId;

		public string liGrps;

		public string pos;

		public string rot;

		public int wear;

		public string pnls;

		public string color;

		public string text;

		public int grwth;

		public int set;
	}
}
