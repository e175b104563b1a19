/*
 * Saved player statistics: crafted object count plus two save-file totals. The constructors shown
 * never set those totals, so they start at 0.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonablePlayerStats
	{
		public JsonablePlayerStats()
		{
			this.craftedObjects = 0;
		}

		public JsonablePlayerStats(int _craftedObjects)
		{
			this.craftedObjects = _craftedObjects;
		}

		public int GetCraftedObjectsNumber()
		{
			return this.craftedObjects;
		}

		public int craftedObjects;

		public int totalSaveFileLoad;

		public int totalSaveFileTime;
	}
}
