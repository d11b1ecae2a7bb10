/*
 * Exposes the rooms as a read-write list of concrete RoomData objects.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie {
	public interface IRoomDataCollection {
		List<RoomData> data{ get; set; }
	}
}
