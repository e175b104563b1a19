/*
 * A saved message: its string id and whether it has been read.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableMessage
	{
		public JsonableMessage(string _stringId, bool _isRead)
		{
			this.stringId = _stringId;
			this.isRead = _isRead;
		}

		public string stringId;

		public bool isRead;
	}
}
