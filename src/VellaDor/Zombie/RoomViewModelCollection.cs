using System;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Battle;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Every room of the shelter in room order, one per row of the room sheet.
	/// </summary>
	public class RoomViewModelCollection : List<RoomViewModel>
	{
		public RoomViewModelCollection()
		{
			foreach (var row in ConfigReader.ReadRoomInfoData())
				Add(new RoomViewModel(new RoomData(new RoomInfo(row))));
		}

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set(this);
		}

		/// <summary>
		/// What the unlocked rooms made while the game was away since the given time, waiting in
		/// them to be collected: a room that collects by itself every cycle that passed, another
		/// room the one cycle it fills before it waits for a tap.
		/// </summary>
		public void CreditTimeAway(long sinceTicks)
		{
			double seconds = AlleyDateTime.GetLastSeconds(sinceTicks);
			foreach (RoomViewModel room in this)
			{
				IRoomData model = room.model;
				double cycles = Math.Floor(seconds / model.TotalLoadingTime);
				if (model.IsUnlocked && cycles >= 1 && (model.AutoCollectProduction || model.CurrentRoomRevenue <= 0))
				{
					model.CurrentRoomRevenue += model.RoomRevenue * (model.AutoCollectProduction ? cycles : 1);
				}
			}
		}

		/// <summary>
		/// The room that has the named weapon or ability equipped, or null.
		/// </summary>
		public RoomViewModel FindByWeaponOrAbilityName(string name)
		{
			return Find(e => e.model.WeaponName == name || e.model.AbilityName == name);
		}
	}
}
