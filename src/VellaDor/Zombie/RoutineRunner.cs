/*
 * Lets code that isn't a MonoBehaviour run Unity coroutines by forwarding every call to a
 * RoutineRunnerBehaviour component. PostConstruct runs after injection. It adds that component to
 * the injected context view and registers this runner in the ServiceLocator. mb stays null until
 * then, so no coroutine call can be made earlier.
 */
using System.Collections;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie {

	public class RoutineRunner : IRoutineRunner {

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject			contextView					{ get; set; }

		private RoutineRunnerBehaviour	mb;

		public RoutineRunner() {
		}

		[PostConstruct]
		public void PostConstruct(){
			mb = contextView.AddComponent<RoutineRunnerBehaviour>();
			ServiceLocator.Set<RoutineRunner>(this);
		}

		#region IRoutineRunner implementation

		public Coroutine StartCoroutine(IEnumerator routine) {
			return mb.StartCoroutine(routine);
		}

		public void StartCoroutine(string method) {
			mb.StartCoroutine(method);
		}

		public void StopCoroutine(string method) {
            mb.StopCoroutine(method);
		}

		public void StopCoroutine(IEnumerator routine) {
			// A null routine is ignored instead of being passed to Unity.
			if (routine != null)
				mb.StopCoroutine(routine);
		}

		public void StopCoroutine(Coroutine routine) {
            mb.StopCoroutine(routine);
		}

		#endregion
	}

	/// <summary>
	/// Empty component that only hosts coroutines, which stop when its GameObject is destroyed or
	/// deactivated.
	/// </summary>
	public class RoutineRunnerBehaviour : MonoBehaviour{

	}
}
