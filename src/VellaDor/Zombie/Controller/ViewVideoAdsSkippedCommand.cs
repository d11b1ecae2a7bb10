/*
 * Handles a skipped or failed video ad by returning to normal play. The state goes back to Normal,
 * the room UI and state events are raised, the buttons are reopened and the skip signal goes out.
 */
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
	public class ViewVideoAdsSkippedCommand : Command
	{
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IGlobalGameState gameState { get; set; }

		[Inject]
		public ViewVideoAdSkippedSignal videoSkippedSignal { get; set; }

		public override void Execute()
		{
			Debugger.Log("Video Ads  Skipped or Failed");
			// The state is stored before the event, so ChangeGameState carries Normal.
			gameState.currentState = GameState.Normal;
			dispatcher.Dispatch(GameEvent.RoomUINormalState);
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			videoSkippedSignal.Dispatch();
		}
	}
}
