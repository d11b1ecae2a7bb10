/*
 * Runs milestone checks after a room unlock. The first unlock of room 9 raises UnLockRoom9, plus a
 * first-unlock event and signal while FirstTimeUnlocked9thRoom is still set. The first room with
 * ID 6 or more raises MovingOnUnlocked, and rooms past ID 3 lead either to battle or to the chest
 * tutorial.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie.Controller
{
	public class RoomUnlockSuccessComand : Command
	{
		[Inject]
		public UI.RoomMediator roomMediator { get; set; }

		[Inject]
		public IRoomData model { get; set; }

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IPlayerData playerModel { get; set; }

		[Inject]
		public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }

		public override void Execute()
		{
			// IsUnlocked9thRoom is set before anything else, so unlocking room 9 again skips this
			// block while the flag stays set.
			if (model.Info.ID == 9 && playerModel.OtherInfo.IsUnlocked9thRoom == false)
			{
				playerModel.OtherInfo.IsUnlocked9thRoom = true;
				Debugger.Log("Unlock Room 9 : " + playerModel.OtherInfo.FirstTimeUnlocked9thRoom);
				// A second flag gates the first-unlock event and signal, and it is cleared before
				// they go out.
				if(playerModel.OtherInfo.FirstTimeUnlocked9thRoom == true)
				{
					playerModel.OtherInfo.FirstTimeUnlocked9thRoom = false;
					dispatcher.Dispatch(GameEvent.FirstUnlocked9thRoom);
					firstUnlocked9thRoomSignal.Dispatch();
				}
				dispatcher.Dispatch(GameEvent.UnLockRoom9);
			}
			if (model.Info.ID >= 6 && playerModel.Detail.isMovingOnUnlocked == false)
			{
				// The flag is set before the event, so later rooms with ID 6 or more skip this
				// while it stays set.
				playerModel.Detail.isMovingOnUnlocked = true;
				dispatcher.Dispatch(GameEvent.MovingOnUnlocked);
			}
			// Rooms above ID 3 after the tutorial unlock battle if its step was shown or the chest
			// tutorial state is past EquipPassiveAbility; otherwise the chest tutorial opens first.
			if (model.Info.ID > 3 && Utils.ServiceLocator.Get<TutorialController>().IsDone)
			{
				if (Utils.ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowFirstTimeBattleStep || Utils.ServiceLocator.Get<SignalManager>().playerData.Tutorial.FirstTimeOpenChestState > (int)FirstTimeOpenChestState.EquipPassiveAbility)
				{
					dispatcher.Dispatch(GameEvent.BattleUnlocked);
				}
				else
				{
					dispatcher.Dispatch(GameEvent.OpenShopChestTutorial);
				}
			}
		}
	}
}
