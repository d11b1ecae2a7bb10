/*
 * Shows the manager introduction story from a coroutine that polls once per frame until the game
 * is in Normal state and no popup is open. Finished is empty and nothing is saved, so this step
 * chains into no other step.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Tutorial
{
	public class ManagerIntroductionStep : ITutorialStep
	{
		#region implemented abstract members of TutorialStep
		public void Finished()
		{

		}

		public void Start()
		{
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(StartRoutine());
		}
		#endregion

		IEnumerator StartRoutine()
		{
			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal ||
			      ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;				
			}
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.ManagerIntroduction);
		}

		#region implemented abstract members of TutorialStep

		public TutorialStepName StepName {
			get {
				return TutorialStepName.ManagerIntroduction;
			}
		}

		#endregion
	}
}
