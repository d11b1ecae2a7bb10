/*
 * Moves straight to Collect70GasStep when room entry 1 is already unlocked. Otherwise it saves
 * this step, highlights that room and finishes once the room with ID 2 reports a successful
 * unlock.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;


namespace VellaDor.Zombie.Tutorial
{
	public class BuildGardenFloorStep : ITutorialStep
	{
		GameObject buildRoomBlinkFX;

		public BuildGardenFloorStep ()
		{

		}

		public void Finished ()
		{
			new Collect70GasStep().Start();
		}

		public void Start ()
		{
			if(ServiceLocator.Get<RoomViewModelCollection>()[1].model.IsUnlocked)
			{
				Finished();
				// Returning early skips the save, so the saved step stays at the previous one
				// until Collect70GasStep saves its own name.
				return;
			}

			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			buildRoomBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXBuildRoomBlink);
			RoomView room = ServiceLocator.Get<RoomViewModelCollection>()[1].view;
			buildRoomBlinkFX.transform.SetParent(room.transform);
			buildRoomBlinkFX.transform.localPosition = Vector3.zero;

			ServiceLocator.Get<SignalManager>().roomUnlockSuccessSignal.AddListener(OnUnlockRoomSuccess);
		}

		void OnUnlockRoomSuccess (RoomMediator roomMediator, IRoomData data)
		{
			// Unlocks of other rooms are ignored, and the listener stays subscribed.
			if(roomMediator.roomModel.Info.ID == 2 )
			{
				ServiceLocator.Get<SignalManager>().roomUnlockSuccessSignal.RemoveListener(OnUnlockRoomSuccess);
				ObjectPool.Recycle(buildRoomBlinkFX);
				Finished();
			}
		}

		public TutorialStepName StepName { get { return TutorialStepName.BuildGardenFloor; } }
	}
}
