using System;
using System.Collections.Generic;

namespace VellaDor.StateKit {
	/// <summary>
	/// Runs one state at a time for its context; states are kept by their type.
	/// </summary>
	public class SKStateMachine<T> {
		private T _context;
		private SKState<T> _currentState;
		private Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>> ();

		/// <summary>
		/// The initial state is added and begun at once, before any state added afterwards.
		/// </summary>
		public SKStateMachine (T context, SKState<T> initialState) {
			_context = context;
			AddState (initialState);
			_currentState = initialState;
			_currentState.Begin ();
		}

		public void AddState (SKState<T> state) {
			state.SetMachineAndContext (this, _context);
			_states[state.GetType ()] = state;
		}

		public void Update (float deltaTime) {
			_currentState.Update (deltaTime);
		}

		/// <summary>
		/// Changing to the type of the current state begins it again. A Begin may itself change
		/// state; the state asked for is returned either way.
		/// </summary>
		public R ChangeState<R> () where R : SKState<T> {
			SKState<T> state = _states[typeof(R)];
			_currentState = state;
			state.Begin ();
			return (R)state;
		}
	}
}
