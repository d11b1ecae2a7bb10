using System;
using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
	/// <summary>
	/// An inventory entry: a weapon or ability of a sheet row T with the player's cards, level
	/// and the room it is equipped in (0 for none).
	/// </summary>
	[Serializable]
	public abstract class WeaponAndAbilityElement<T>
	{
		public abstract string Name { get; set; }

		public abstract int Cards { get; set; }

		public abstract int Level { get; set; }

		public abstract string image { get; set; }

		public abstract RarityType rarityType { get; set; }

		public abstract int roomIdEquip { get; set; }

		public abstract T Data { get; set; }
	}
}
