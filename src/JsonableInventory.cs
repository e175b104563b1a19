/*
 * One inventory as stored in a save: its id, its contents as comma-separated world object ids, its
 * size, and its logistics demand groups, supply groups and priority.
 */
using System;

namespace SpaceCraft
{
	[Serializable]
	public class JsonableInventory
	{
		/// <summary>
		/// The defaults of empty group strings and zero priority are exactly the text that
		/// SaveStringsInFile strips.
		/// </summary>
		public JsonableInventory(int _id, string _woIds, int _size, string _groupsDemand = "", string _groupsSupply = "", int _priority = 0)
		{
			this.id = _id;
			this.woIds = _woIds;
			this.size = _size;
			this.demandGrps = _groupsDemand;
			this.supplyGrps = _groupsSupply;
			this.priority = _priority;
		}

		public int id;

		public string woIds;

		public int size;

		public string demandGrps;

		public string supplyGrps;

		public int priority;
	}
}
