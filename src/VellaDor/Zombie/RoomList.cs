/*
 * Named list type for room data, adding nothing to List<IRoomData>.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie
{
	public class RoomList : List<IRoomData>
	{
		public RoomList()
		{
		}
	}
}
