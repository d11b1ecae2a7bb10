// Stands in for StrangeIoC: the command binder's interfaces (strange.extensions.command.api).
using strange.extensions.command.impl;

namespace strange.extensions.command.api
{
	public interface ICommandBinder
	{
		// The key is an event key (any object, e.g. a GameEvent value or ContextEvent.START) or a signal type.
		ICommandBinding Bind(object key);

		// Binds the signal type T (or, for any other T, the type itself as an event key).
		ICommandBinding Bind<T>();
	}

	public interface ICommandBinding
	{
		ICommandBinding To<T>() where T : Command;

		ICommandBinding Once();
	}
}
