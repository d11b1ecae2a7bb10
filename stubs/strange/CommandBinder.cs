// Stands in for StrangeIoC: the command binder, which runs commands when an event is dispatched or a signal is sent (strange.extensions.command.impl).
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
	internal class CommandBinder : ICommandBinder
	{
		private readonly InjectionBinder injectionBinder;

		private readonly Dictionary<object, CommandBinding> eventBindings = new Dictionary<object, CommandBinding>();

		private readonly Dictionary<Type, CommandBinding> signalBindings = new Dictionary<Type, CommandBinding>();

		internal CommandBinder(InjectionBinder injectionBinder, EventDispatcher dispatcher)
		{
			this.injectionBinder = injectionBinder;
			dispatcher.commandTrigger = OnEvent;
		}

		public ICommandBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		// Binding a key again adds to the commands it already runs.
		public ICommandBinding Bind(object key)
		{
			Type signalType = key as Type;
			if (signalType != null && typeof(BaseSignal).IsAssignableFrom(signalType))
			{
				return BindSignal(signalType);
			}
			CommandBinding binding;
			if (!eventBindings.TryGetValue(key, out binding))
			{
				binding = new CommandBinding();
				binding.unbind = () => eventBindings.Remove(key);
				eventBindings[key] = binding;
			}
			return binding;
		}

		// The signal is the injection binder's singleton of its type (bound here if it is not bound yet), so the
		// signal that is injected anywhere is the one that runs the commands.
		private CommandBinding BindSignal(Type signalType)
		{
			CommandBinding binding;
			if (signalBindings.TryGetValue(signalType, out binding))
			{
				return binding;
			}
			if (!injectionBinder.HasBinding(signalType))
			{
				injectionBinder.Bind(signalType).ToSingleton();
			}
			BaseSignal signal = (BaseSignal)injectionBinder.GetInstance(signalType, null);
			binding = new CommandBinding();
			Action<object[]> run = values =>
			{
				Dictionary<Type, object> supplied = new Dictionary<Type, object>();
				for (int i = 0; i < values.Length; i++)
				{
					supplied[signal.valueTypes[i]] = values[i];
				}
				Run(binding, supplied);
			};
			signal.AddCommandListener(run);
			binding.unbind = () =>
			{
				signal.RemoveCommandListener(run);
				signalBindings.Remove(signalType);
			};
			signalBindings[signalType] = binding;
			return binding;
		}

		// The command gets the event as IEvent, and the event's data by the data's own type.
		private void OnEvent(TmEvent evt)
		{
			CommandBinding binding;
			if (!eventBindings.TryGetValue(evt.type, out binding))
			{
				return;
			}
			Dictionary<Type, object> supplied = new Dictionary<Type, object>();
			supplied[typeof(IEvent)] = evt;
			if (evt.data != null)
			{
				supplied[evt.data.GetType()] = evt.data;
			}
			Run(binding, supplied);
		}

		// Each run makes new commands, in the order they were bound.
		private void Run(CommandBinding binding, Dictionary<Type, object> supplied)
		{
			if (binding.once)
			{
				binding.unbind();
			}
			foreach (Type type in binding.commands.ToArray())
			{
				Command command = (Command)injectionBinder.Make(type);
				injectionBinder.Inject(command, supplied);
				command.Execute();
			}
		}
	}

	internal class CommandBinding : ICommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool once;
		internal Action unbind;

		internal CommandBinding()
		{
		}

		public ICommandBinding To<T>() where T : Command
		{
			commands.Add(typeof(T));
			return this;
		}

		// The binding is dropped after its first run.
		public ICommandBinding Once()
		{
			once = true;
			return this;
		}
	}
}
