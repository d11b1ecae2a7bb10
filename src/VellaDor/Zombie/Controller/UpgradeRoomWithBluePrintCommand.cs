/*
 * Upgrades a room with its blueprints: it raises the room's double-profit upgrade count, empties
 * the stored blueprints and their small view, then recalculates the room's revenue.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
	public class UpgradeRoomWithBluePrintCommand : Command
	{
		[Inject]
		public IRoomData roomData { get; set; }

		[Inject]
		public UI.RoomMediator roomMediator { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		public override void Execute()
		{
            roomData.DoubleProfitUpgradeTime++;
            roomData.BluePrint.Data.Clear();
			roomMediator.view.ResetSmallBluePrint();
			ZombieMath.ReCalculatedRoomRevenue(roomData, playerData);
		}
	}
}
