using System.Collections;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Runs the battle's coroutines on a behaviour of their own on the context view, so StopAll ends
	/// them without touching the main game's routines.
	/// </summary>
	public class BattleRoutineRunner : IBattleRoutineRunner {
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		private RoutineRunnerBehaviour mb;

		[PostConstruct]
		public void PostConstruct () {
			mb = contextView.AddComponent<RoutineRunnerBehaviour> ();
			ServiceLocator.Set<IBattleRoutineRunner> (this);
		}

		public Coroutine StartCoroutine (IEnumerator method) {
			return mb.StartCoroutine (method);
		}

		public void StartCoroutine (string method) {
			mb.StartCoroutine (method);
		}

		public void StopCoroutine (string method) {
			mb.StopCoroutine (method);
		}

		public void StopCoroutine (IEnumerator routine) {
			mb.StopCoroutine (routine);
		}

		public void StopCoroutine (Coroutine routine) {
			mb.StopCoroutine (routine);
		}

		public void StopAll () {
			mb.StopAllCoroutines ();
		}

		public IEnumerator TimeScaleIndependentWaitForSeconds (float seconds) {
			yield return new WaitForRealSeconds (seconds);
		}
	}
}
