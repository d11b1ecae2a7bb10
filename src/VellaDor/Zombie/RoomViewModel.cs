using System;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	/// <summary>
	/// A room's model and, once the room is placed on screen, its view.
	/// </summary>
	[Serializable]
	public class RoomViewModel
	{
		public IRoomData model;

		public RoomView view { get; set; }

		public RoomViewModel(IRoomData model)
		{
			this.model = model;
		}
	}
}
