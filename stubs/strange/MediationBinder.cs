// Stands in for StrangeIoC: the mediation binder, which gives each registered view its mediators (strange.extensions.mediation.impl).
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.impl
{
	internal class MediationBinder : IMediationBinder
	{
		private readonly InjectionBinder injectionBinder;

		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		internal MediationBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public IMediationBinding Bind<T>() where T : View
		{
			MediationBinding binding;
			if (!bindings.TryGetValue(typeof(T), out binding))
			{
				binding = new MediationBinding();
				bindings[typeof(T)] = binding;
			}
			return binding;
		}

		// The view gets its injections; then each mediator bound to the view's type is added to the view's
		// GameObject (or taken from it, when a copied GameObject brought one along), injected (its member of the
		// view's type gets the view) and registered.
		internal void Mediate(View view)
		{
			injectionBinder.Inject(view, null);
			view.mediators = new List<Mediator>();
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
			{
				return;
			}
			Dictionary<Type, object> supplied = new Dictionary<Type, object>();
			supplied[view.GetType()] = view;
			foreach (Type type in binding.mediators)
			{
				Mediator mediator = null;
				foreach (Mediator present in view.GetComponents<Mediator>())
				{
					if (present.GetType() == type)
					{
						mediator = present;
						break;
					}
				}
				if (mediator == null)
				{
					mediator = (Mediator)view.gameObject.AddComponent(type);
				}
				view.mediators.Add(mediator);
				injectionBinder.Inject(mediator, supplied);
				mediator.OnRegister();
			}
		}

		internal void Unmediate(View view)
		{
			if (view.mediators == null)
			{
				return;
			}
			foreach (Mediator mediator in view.mediators)
			{
				mediator.OnRemove();
			}
			view.mediators = null;
		}

		internal void Enable(View view)
		{
			if (view.mediators != null)
			{
				foreach (Mediator mediator in view.mediators)
				{
					mediator.OnEnabled();
				}
			}
		}

		internal void Disable(View view)
		{
			if (view.mediators != null)
			{
				foreach (Mediator mediator in view.mediators)
				{
					mediator.OnDisabled();
				}
			}
		}
	}

	internal class MediationBinding : IMediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		internal MediationBinding()
		{
		}

		public IMediationBinding To<T>() where T : Mediator
		{
			mediators.Add(typeof(T));
			return this;
		}
	}
}
