// Stands in for StrangeIoC: the context's interface, its injection keys and its start event (strange.extensions.context.api).
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public interface IContext
	{
		void AddView(View view);

		void RemoveView(View view);

		void EnableView(View view);

		void DisableView(View view);

		// The context's view is gone: views no longer fall back to this context.
		void OnRemove();
	}

	// Names of the injections every context binds: the context (IContext), the context view's GameObject
	// (GameObject) and the context dispatcher (IEventDispatcher).
	public enum ContextKeys
	{
		CONTEXT,
		CONTEXT_VIEW,
		CONTEXT_DISPATCHER
	}

	public enum ContextEvent
	{
		START
	}
}
