/*
 * Saves this step and waits for the player's gas to reach 15. Every UpdateGas event checks the
 * amount and, at 15 or more, removes both listeners and starts BuildGardenFloorStep. Meanwhile,
 * each room whose revenue countdown finishes gets a pooled highlight.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Big;

namespace VellaDor.Zombie.Tutorial
{
	public class Collect15GasStep : ITutorialStep
	{
		GameObject blinkRoomFX;

		public Collect15GasStep ()
		{
		}

		public void Finished ()
		{
			new BuildGardenFloorStep().Start();
		}

		public void Start ()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
			ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.AddListener(OnRoomRevenueCountdownFinished);
		}

		void OnRoomRevenueCountdownFinished (RoomMediator room, IRoomData data)
		{
			blinkRoomFX = ObjectPool.Spawn(TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX.transform.SetParent(room.gameObject.transform);
			blinkRoomFX.transform.localPosition = Vector3.zero;

			// Each finished countdown's highlight is recycled on the next gas change.
			GameObject blink = blinkRoomFX;
			// The local copy is captured because blinkRoomFX is overwritten by the next countdown.
			// If two rooms finish before a gas change, each lambda still recycles its own
			// highlight.
			ServiceLocator.Get<SignalManager>().changeGasSignal.AddOnce((BigDouble nextGas, bool status)=>{
				ObjectPool.Recycle(blink);
			});
		}

		void OnUpdateGas()
		{
			if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas >= 15)
			{
				ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.RemoveListener(OnRoomRevenueCountdownFinished);
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas, OnUpdateGas);
				Finished();
			}
		}

		private void GenerateFX()
		{
		}

		public TutorialStepName StepName { get { return TutorialStepName.Collect15Gas; } }
	}
}
