// Stands in for StrangeIoC: signals, Signal and Signal<T1>..Signal<T1,T2,T3> (strange.extensions.signal.impl).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		// The types of the values a dispatch carries, in order; a command bound to the signal gets them injected by these types.
		internal readonly Type[] valueTypes;

		private readonly List<Listener> listeners = new List<Listener>();

		internal BaseSignal(params Type[] valueTypes)
		{
			this.valueTypes = valueTypes;
		}

		// A callback is kept once as a listener and once as a one-time listener at most; listeners run in the order added.
		internal void Add(Delegate callback, Action<object[]> call, bool once)
		{
			foreach (Listener listener in listeners)
			{
				if (listener.once == once && listener.callback.Equals(callback))
				{
					return;
				}
			}
			listeners.Add(new Listener(callback, call, once));
		}

		internal void Remove(Delegate callback)
		{
			// Removes the callback's one-time listeners as well; StrangeIoC's RemoveListener takes
			// a callback only off the plain listeners.
			listeners.RemoveAll(listener => listener.callback.Equals(callback));
		}

		internal void Send(params object[] values)
		{
			// One list holds plain and one-time listeners, so they run interleaved, where
			// StrangeIoC calls all plain listeners before the one-time ones.
			foreach (Listener listener in listeners.ToArray())
			{
				if (listener.once)
				{
					listeners.Remove(listener);
				}
				listener.call(values);
			}
		}

		internal void AddCommandListener(Action<object[]> run)
		{
			Add(run, run, false);
		}

		internal void RemoveCommandListener(Action<object[]> run)
		{
			Remove(run);
		}

		private sealed class Listener
		{
			internal readonly Delegate callback;
			internal readonly Action<object[]> call;
			internal readonly bool once;

			internal Listener(Delegate callback, Action<object[]> call, bool once)
			{
				this.callback = callback;
				this.call = call;
				this.once = once;
			}
		}
	}

	public class Signal : BaseSignal
	{
		public void AddListener(Action callback)
		{
			Add(callback, values => callback(), false);
		}

		public void AddOnce(Action callback)
		{
			Add(callback, values => callback(), true);
		}

		public void Dispatch()
		{
			Send();
		}
	}

	public class Signal<T> : BaseSignal
	{
		public Signal() : base(typeof(T))
		{
		}

		public void AddListener(Action<T> callback)
		{
			Add(callback, values => callback((T)values[0]), false);
		}

		public void AddOnce(Action<T> callback)
		{
			Add(callback, values => callback((T)values[0]), true);
		}

		public void RemoveListener(Action<T> callback)
		{
			Remove(callback);
		}

		public void Dispatch(T type1)
		{
			Send(type1);
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		public Signal() : base(typeof(T), typeof(U))
		{
		}

		public void AddListener(Action<T, U> callback)
		{
			Add(callback, values => callback((T)values[0], (U)values[1]), false);
		}

		public void AddOnce(Action<T, U> callback)
		{
			Add(callback, values => callback((T)values[0], (U)values[1]), true);
		}

		public void RemoveListener(Action<T, U> callback)
		{
			Remove(callback);
		}

		public void Dispatch(T type1, U type2)
		{
			Send(type1, type2);
		}
	}

	public class Signal<T, U, V> : BaseSignal
	{
		public Signal() : base(typeof(T), typeof(U), typeof(V))
		{
		}

		public void Dispatch(T type1, U type2, V type3)
		{
			Send(type1, type2, type3);
		}
	}
}
