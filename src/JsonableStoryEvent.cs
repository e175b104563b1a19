/*
 * A saved story event, identified only by its string id.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableStoryEvent
	{
		public JsonableStoryEvent(string _stringId)
		{
			this.stringId = _stringId;
		}

		public string stringId;
	}
}
