// Stands in for StrangeIoC: View and EventView, the MonoBehaviours that register with their context once awake (strange.extensions.mediation.impl).
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	public class View : MonoBehaviour
	{
		// Set by the context the view registered with, and the mediators it made for the view.
		internal IContext context;
		internal List<Mediator> mediators;

		internal bool registeredWithContext { get; set; }

		// The view registers with the context of the nearest ContextView above it.
		protected virtual void Awake()
		{
			if (!registeredWithContext)
			{
				RegisterWithContext(false);
			}
		}

		// If no context was there when it woke, it tries again, this time falling back to the first live context.
		protected virtual void Start()
		{
			if (!registeredWithContext)
			{
				RegisterWithContext(true);
			}
		}

		protected virtual void OnEnable()
		{
			if (context != null)
			{
				context.EnableView(this);
			}
		}

		protected virtual void OnDisable()
		{
			if (context != null)
			{
				context.DisableView(this);
			}
		}

		protected virtual void OnDestroy()
		{
			if (context != null)
			{
				context.RemoveView(this);
			}
		}

		private void RegisterWithContext(bool lastTry)
		{
			IContext found = null;
			for (Transform level = transform; level != null && found == null; level = level.parent)
			{
				// GetComponents, which never adds a component to a placeholder prefab's clone.
				foreach (ContextView holder in level.GetComponents<ContextView>())
				{
					if (holder.context != null)
					{
						found = holder.context;
						break;
					}
				}
			}
			if (found == null && lastTry)
			{
				found = MVCSContext.FirstLive();
			}
			if (found != null)
			{
				found.AddView(this);
			}
		}
	}

	public class EventView : View
	{
	}
}
