// Stands in for StrangeIoC: the event dispatcher's interfaces and callbacks (strange.extensions.dispatcher.eventdispatcher.api).
using System;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public delegate void EventCallback(IEvent payload);

	public delegate void EmptyCallback();

	// What a listener with an EventCallback receives: the data sent along with the event.
	public interface IEvent
	{
		object data { get; set; }
	}

	// The listener forms taking an EmptyCallback take the key as an Enum (every key the code uses is an enum value).
	// An anonymous method written without a parameter list, `delegate { }`, converts to both callback types;
	// with the key typed Enum here and object on the EventCallback side, the Enum form is the better match
	// for an enum key, so such a call binds to the EmptyCallback form instead of being ambiguous.
	public interface IEventDispatcher
	{
		void Dispatch(object eventType);

		void Dispatch(object eventType, object data);

		void AddListener(object evt, EventCallback callback);

		void AddListener(Enum evt, EmptyCallback callback);

		void RemoveListener(object evt, EventCallback callback);

		void RemoveListener(Enum evt, EmptyCallback callback);

		bool HasListener(Enum evt, EmptyCallback callback);
	}
}
