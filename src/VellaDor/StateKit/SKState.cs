namespace VellaDor.StateKit {
	/// <summary>
	/// One state of an SKStateMachine. Begin runs each time the machine enters the state, Update on
	/// each tick while it is the current state; _machine and _context are set when it is added.
	/// </summary>
	public abstract class SKState<T> {
		protected SKStateMachine<T> _machine;
		protected T _context;

		internal void SetMachineAndContext (SKStateMachine<T> machine, T context) {
			_machine = machine;
			_context = context;
		}

		public virtual void Begin () {
		}

		public abstract void Update (float deltaTime);
	}
}
