/*
 * After the tutorial is done, rolls a chance to award one toolbox: on success the toolbox count
 * goes up by one and a GetOneToolBox event carries the injected text and rate.
 */
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Zombie;
using VellaDor.Utils;

public class ToolboxBonusCommand : Command
{
	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
	public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

	[Inject]
	public IPlayerData playerModel { get; set; }


	[Inject]
	public string text { get; set;}

	[Inject]
	public float rate { get; set;}

	
	public override void Execute()
	{
		if (!ServiceLocator.Get<TutorialController>().IsDone)
		{
			return;
		}
		var toolBox = new GetOneToolBox();
		toolBox.name = this.text;
		toolBox.rate = this.rate;

		float randomPercent = UnityEngine.Random.value;
		// rate is read as a percentage against Random.value, which lies in 0 to 1. Rate 50 gives a
		// 0.5 threshold and passes about half the time, and rate 100 always passes.
		if (randomPercent <= rate / 100f)
		{
			ServiceLocator.Get<SignalManager>().changeToolboxSignal.Dispatch(1);
			dispatcher.Dispatch(GameEvent.GetOneToolBox, toolBox);
		}
	}
}
