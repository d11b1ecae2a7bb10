// Stands in for StrangeIoC: Mediator and EventMediator, the components the mediation binder adds beside a view (strange.extensions.mediation.impl).
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	public class Mediator : MonoBehaviour
	{
		// Called once the mediator and its view are injected.
		public virtual void OnRegister()
		{
		}

		// Called when the view is destroyed.
		public virtual void OnRemove()
		{
		}

		// Called when the view is enabled or disabled after registering.
		public virtual void OnEnabled()
		{
		}

		public virtual void OnDisabled()
		{
		}
	}

	public class EventMediator : Mediator
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }
	}
}
