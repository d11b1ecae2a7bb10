using System;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// The car that carries survivors on moving on; its distance bonus scales the survivors.
	/// </summary>
	[Serializable]
	public class Vehicle
	{
		public string Name;
		public string DisplayName;
		public int Level;
		public float DistanceBonus;

		public Vehicle()
		{
			Name = string.Empty;
			DisplayName = string.Empty;
			Level = 1;
			DistanceBonus = 1f;
		}
	}
}
