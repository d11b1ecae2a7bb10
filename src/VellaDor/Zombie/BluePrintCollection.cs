using System;
using System.Collections.Generic;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The blueprint parts a room has collected, by part number.
	/// </summary>
	[Serializable]
	public class BluePrintCollection
	{
		public List<int> Data { get; set; }

		public int TotalBluePrint
		{
			get { return Data.Count; }
		}

		public BluePrintCollection()
		{
			Data = new List<int>();
		}

		public void Reset()
		{
			Data.Clear();
		}
	}
}
