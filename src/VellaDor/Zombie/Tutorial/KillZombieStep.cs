/*
 * Runs one tutorial step through a chain of callbacks. Start saves the step and starts a coroutine
 * that shows the zombie story once the game is in Normal state. When that story's mission ends,
 * the room list scrolls, a tutorial zombie appears and a kill listener is added. The first kill
 * spawns a regular zombie, drops the listener and starts the coffee-time step through Finished.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Tutorial
{
	public class KillZombieStep : ITutorialStep
	{
		#region implemented abstract members of TutorialStep
		public void Finished()
		{
			new CoffeTimeStep().Start();
		}

		public void Start()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(KillZombieDelay());
		}
		#endregion

		IEnumerator KillZombieDelay()
		{
			// Fixed 15 second wait, then keep polling each frame until the game is in Normal
			// state, so the story never opens over another state.
			yield return new WaitForSeconds(15.0f);
			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.Zombie);
			// The handler unsubscribes itself, so it runs for a single mission end.
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission(int hashCode)
		{
			// Scroll input is off while the content tweens to the constraint point over 2 seconds,
			// and the completion callback turns it back on.
			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = false;
			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint, 2.0f).OnComplete(() => {
				ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
			});

			ServiceLocator.Get<ZombieController>().GenerateTutorialZombie();
			// The kill listener is added only after the tutorial zombie exists.
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.KilledZombie, OnKillZombie);
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnKillZombie()
		{
			ServiceLocator.Get<ZombieController>().GenerateZombie();
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.KilledZombie, OnKillZombie);
			Finished();
		}

		#region implemented abstract members of TutorialStep

		public TutorialStepName StepName {
			get {
				return TutorialStepName.KillZombie;
			}
		}

		#endregion
	}
}
