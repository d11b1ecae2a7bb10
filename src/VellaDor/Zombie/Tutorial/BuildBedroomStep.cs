/*
 * Starts the tutorial chain by saving this step and showing the introduction story. When the story
 * ends, it moves straight on to Collect15GasStep if room entry 0 is already unlocked. Otherwise it
 * highlights that room and waits for its unlock. The unlock handler ignores rooms other than ID 1,
 * then removes itself, recycles the highlight and finishes.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;



namespace VellaDor.Zombie.Tutorial
{
	public class BuildBedRoomStep : ITutorialStep
	{	
		GameObject buildRoomBlinkFX;

		public BuildBedRoomStep ()
		{

		}

		public void Finished ()
		{
			new Collect15GasStep().Start();
		}
		
		public void Start ()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.GameIntroduction);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission(int hasCode)
		{
			if(ServiceLocator.Get<RoomViewModelCollection>()[0].model.IsUnlocked)
			{
				Finished();
			}
			else
			{
				buildRoomBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXBuildRoomBlink);
				RoomView room = ServiceLocator.Get<RoomViewModelCollection>()[0].view;
				buildRoomBlinkFX.transform.SetParent(room.transform);
				buildRoomBlinkFX.transform.localPosition = Vector3.zero;

				ServiceLocator.Get<SignalManager>().roomUnlockSuccessSignal.AddListener(OnUnlockRoomSuccess);
			}

			// Removed in both branches, so the handler runs for a single story end.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnUnlockRoomSuccess (RoomMediator roomMediator, IRoomData data)
		{
			if(roomMediator.roomModel.Info.ID == 1 )
			{
				ServiceLocator.Get<SignalManager>().roomUnlockSuccessSignal.RemoveListener(OnUnlockRoomSuccess);
				ObjectPool.Recycle(buildRoomBlinkFX);
				Finished();
			}
		}

		public TutorialStepName StepName { get { return TutorialStepName.BuildBedroom; } }
	}
}
