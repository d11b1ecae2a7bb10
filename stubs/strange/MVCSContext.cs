// Stands in for StrangeIoC: MVCSContext, the context that owns the binders and the dispatcher (strange.extensions.context.impl).
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
	public class MVCSContext : IContext
	{
		// Contexts in the order they were made, until their view is destroyed.
		private static readonly List<MVCSContext> live = new List<MVCSContext>();

		private readonly bool autoStartup;

		private readonly InjectionBinder injector;

		private readonly MediationBinder mediator;

		private bool bindingsMapped;

		// Views that registered before the bindings were mapped, mediated once they are.
		private readonly List<View> waitingViews = new List<View>();

		// With autoStartup the constructor maps the bindings and launches; without it the caller calls Start() then Launch().
		// A ContextView passed as the view holds the context from here on, so views that wake during start-up find it.
		public MVCSContext(MonoBehaviour view, bool autoStartup)
		{
			this.autoStartup = autoStartup;
			contextView = view.gameObject;
			ContextView holder = view as ContextView;
			if (holder != null)
			{
				holder.context = this;
			}
			live.Add(this);
			EventDispatcher eventDispatcher = new EventDispatcher();
			injector = new InjectionBinder();
			mediator = new MediationBinder(injector);
			dispatcher = eventDispatcher;
			injectionBinder = injector;
			mediationBinder = mediator;
			commandBinder = new CommandBinder(injector, eventDispatcher);
			injector.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			injector.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			injector.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
			if (autoStartup)
			{
				Start();
			}
		}

		public GameObject contextView { get; private set; }

		public IInjectionBinder injectionBinder { get; private set; }

		public ICommandBinder commandBinder { get; private set; }

		public IMediationBinder mediationBinder { get; private set; }

		public IEventDispatcher dispatcher { get; private set; }

		internal static IContext FirstLive()
		{
			return live.Count > 0 ? live[0] : null;
		}

		// The subclass binds its injections, commands, signals and mediators here.
		protected virtual void mapBindings()
		{
		}

		public virtual IContext Start()
		{
			mapBindings();
			bindingsMapped = true;
			injector.InjectWaitingValues();
			List<View> early = new List<View>(waitingViews);
			waitingViews.Clear();
			foreach (View view in early)
			{
				mediator.Mediate(view);
			}
			if (autoStartup)
			{
				Launch();
			}
			return this;
		}

		public virtual void Launch()
		{
			dispatcher.Dispatch(ContextEvent.START);
		}

		// Views below a registering view that have not registered yet (inactive ones too) register with it, deepest
		// first, then the view itself.
		void IContext.AddView(View view)
		{
			View[] family = view.GetComponentsInChildren<View>(true);
			for (int i = family.Length - 1; i >= 0; i--)
			{
				if (family[i] != view && !family[i].registeredWithContext)
				{
					Register(family[i]);
				}
			}
			Register(view);
		}

		private void Register(View view)
		{
			view.registeredWithContext = true;
			view.context = this;
			if (bindingsMapped)
			{
				mediator.Mediate(view);
			}
			else
			{
				waitingViews.Add(view);
			}
		}

		void IContext.RemoveView(View view)
		{
			waitingViews.Remove(view);
			mediator.Unmediate(view);
		}

		void IContext.EnableView(View view)
		{
			mediator.Enable(view);
		}

		void IContext.DisableView(View view)
		{
			mediator.Disable(view);
		}

		void IContext.OnRemove()
		{
			live.Remove(this);
		}
	}
}
