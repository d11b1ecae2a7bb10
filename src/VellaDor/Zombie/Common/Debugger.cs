using System;

namespace VellaDor.Zombie.Common
{
	/// <summary>
	/// Switchable game log: both hooks write to the engine log until someone replaces them.
	/// </summary>
	public static class Debugger
	{
		public static Action<object> Log = message => UnityEngine.Debug.Log(message);

		public static Action<object> LogError = message => UnityEngine.Debug.LogError(message);
	}
}
