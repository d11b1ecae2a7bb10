// Stands in for StrangeIoC: the command base class (strange.extensions.command.impl).
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace strange.extensions.command.impl
{
	// A command is made, injected and executed for each event or signal it is bound to; nothing it holds is
	// cleared after Execute, so coroutines it starts can go on reading it.
	public class Command
	{
		// Commands that keep working after Execute are held here between Retain and Release.
		private static readonly HashSet<Command> retained = new HashSet<Command>();

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		public virtual void Execute()
		{
		}

		public void Retain()
		{
			retained.Add(this);
		}

		public void Release()
		{
			retained.Remove(this);
		}
	}
}
