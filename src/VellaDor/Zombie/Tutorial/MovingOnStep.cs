/*
 * Shows the moving-on story. When its mission ends, all rooms are activated and the room list
 * scrolls to the constraint point, after which a blink is placed on the Go button and destroyed on
 * that button's next click. Finished is empty, so no step follows.
 */
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class MovingOnStep : ITutorialStep
	{
		#region implemented abstract members of TutorialStep
		public void Finished()
		{

		}

		public void Start()
		{
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.MovingOn);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}
		#endregion

		void OnEndMission(int hashCode)
		{
			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = false;
			ServiceLocator.Get<RoomHUDMediator>().ActiveAllRoom();
			// Scroll input stays off during the 2-second tween; the completion callback sets up
			// the Go blink first and then turns scrolling back on.
			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint, 2.0f).OnComplete(() => {
				GoMediator goMediator = ServiceLocator.Get<GoMediator>();
				GameObject blinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXGoButtonBlink);
				blinkFX.transform.SetParent(goMediator.transform);
				GameUtils.ResetToDefaultValue(blinkFX.transform);

				goMediator.view.clickSignal.AddOnce(() => {
					GameObject.Destroy(blinkFX);
				});

				ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
			});
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		public TutorialStepName StepName {
			get {
				return TutorialStepName.MovingOn;
			}
		}
	}
}
