// Stands in for StrangeIoC: the event dispatcher and its event (strange.extensions.dispatcher.eventdispatcher.impl).
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	internal class EventDispatcher : IEventDispatcher
	{
		// Per event key, the callbacks in the order they were added (EventCallback or EmptyCallback).
		private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

		// The command binder hears every event before the listeners do.
		internal Action<TmEvent> commandTrigger;

		public void Dispatch(object eventType)
		{
			Dispatch(eventType, null);
		}

		public void Dispatch(object eventType, object data)
		{
			TmEvent evt = new TmEvent(eventType, data);
			if (commandTrigger != null)
			{
				commandTrigger(evt);
			}
			List<Delegate> callbacks;
			if (!listeners.TryGetValue(eventType, out callbacks))
			{
				return;
			}
			// A copy, since callbacks often remove themselves or add others while the event is sent.
			foreach (Delegate callback in callbacks.ToArray())
			{
				EventCallback withEvent = callback as EventCallback;
				if (withEvent != null)
				{
					withEvent(evt);
				}
				else
				{
					((EmptyCallback)callback)();
				}
			}
		}

		public void AddListener(object evt, EventCallback callback)
		{
			Add(evt, callback);
		}

		public void AddListener(Enum evt, EmptyCallback callback)
		{
			Add(evt, callback);
		}

		public void RemoveListener(object evt, EventCallback callback)
		{
			Remove(evt, callback);
		}

		public void RemoveListener(Enum evt, EmptyCallback callback)
		{
			Remove(evt, callback);
		}

		public bool HasListener(Enum evt, EmptyCallback callback)
		{
			List<Delegate> callbacks;
			return listeners.TryGetValue(evt, out callbacks) && callbacks.Contains(callback);
		}

		// A callback is added once per key.
		private void Add(object evt, Delegate callback)
		{
			List<Delegate> callbacks;
			if (!listeners.TryGetValue(evt, out callbacks))
			{
				callbacks = new List<Delegate>();
				listeners[evt] = callbacks;
			}
			if (!callbacks.Contains(callback))
			{
				callbacks.Add(callback);
			}
		}

		private void Remove(object evt, Delegate callback)
		{
			List<Delegate> callbacks;
			if (listeners.TryGetValue(evt, out callbacks))
			{
				callbacks.Remove(callback);
			}
		}
	}

	internal class TmEvent : IEvent
	{
		public TmEvent(object type, object data)
		{
			this.type = type;
			this.data = data;
		}

		public object type { get; set; }

		public object data { get; set; }
	}
}
