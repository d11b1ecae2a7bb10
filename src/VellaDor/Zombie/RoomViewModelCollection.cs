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
		/// The room that has the named weapon or ability equipped, or null.
		/// </summary>
		public RoomViewModel FindByWeaponOrAbilityName(string name)
		{
			return Find(e => e.model.WeaponName == name || e.model.AbilityName == name);
		}
	}
}
