/*
 * Waits for gas to reach 70 while keeping one highlight on each of room entries 0 and 1. A
 * highlight is shown when that room's revenue countdown finishes and hidden when its gas is
 * collected. Both highlights are spawned inactive on Start, and room entry 0's is shown at once if
 * it already has revenue. At 70 or more gas, Finished removes all three listeners, destroys both
 * highlights and starts LevelUpRoomStep.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Big;


namespace VellaDor.Zombie.Tutorial
{
	public class Collect70GasStep : ITutorialStep
	{
		GameObject blinkRoomFX1;
		GameObject blinkRoomFX2;

		public Collect70GasStep ()
		{
		}
		
		public void Finished ()
		{
			ServiceLocator.Get<SignalManager>().collectGasSignal.RemoveListener(OnCollectGas);
			ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.RemoveListener(OnRoomRevenueCountdownFinished);
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas, OnUpdateGas);
			GameObject.DestroyImmediate(blinkRoomFX1);
			GameObject.DestroyImmediate(blinkRoomFX2);
			new LevelUpRoomStep().Start();
		}

		public void Start ()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			blinkRoomFX1 = ObjectPool.Spawn(TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX2 = ObjectPool.Spawn(TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX1.SetActive(false);
			blinkRoomFX2.SetActive(false);

			blinkRoomFX1.transform.SetParent(ServiceLocator.Get<RoomViewModelCollection>()[0].view.gameObject.transform);
			blinkRoomFX1.transform.localPosition = Vector3.zero;
			blinkRoomFX2.transform.SetParent(ServiceLocator.Get<RoomViewModelCollection>()[1].view.gameObject.transform);
			blinkRoomFX2.transform.localPosition = Vector3.zero;

			// Entry 0 shows its highlight now if its revenue is above zero, while entry 1 waits
			// for a countdown event.
			if(ServiceLocator.Get<RoomViewModelCollection>()[0].model.CurrentRoomRevenue > 0)
			{
				blinkRoomFX1.SetActive(true);
			}

			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
			ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.AddListener(OnRoomRevenueCountdownFinished);
			ServiceLocator.Get<SignalManager>().collectGasSignal.AddListener(OnCollectGas);
		}

		void OnRoomRevenueCountdownFinished( RoomMediator room, IRoomData data )
		{
			// Any room ID other than 1 shows the second highlight, whereas OnCollectGas hides it
			// only for ID 2.
			if(data.Info.ID == 1)
			{
				blinkRoomFX1.SetActive(true);
			}
			else
			{
				blinkRoomFX2.SetActive(true);
			}
		}

		void OnCollectGas ( RoomMediator room, IRoomData data )
		{
			if(data.Info.ID == 1)
			{
				blinkRoomFX1.SetActive(false);
			}
			else if(data.Info.ID == 2)
			{
				blinkRoomFX2.SetActive(false);
			}
		}

		void OnUpdateGas()
		{
			// For example, gas of 69 leaves the step running, and the next update that reaches 70
			// finishes it.
			if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas >= 70)
			{
				Finished();
			}
		}

		private void GenerateFX()
		{
		}

		public TutorialStepName StepName { get { return TutorialStepName.Collect70Gas; } }
	}
}
