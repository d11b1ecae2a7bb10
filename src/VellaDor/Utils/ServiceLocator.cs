using System.Collections.Generic;

namespace VellaDor.Utils {

	/// <summary>
	/// Global registry of shared services, one slot per type; an unset slot answers null.
	/// </summary>
	public static class ServiceLocator {

		static readonly Dictionary<System.Type, IServiceWrapper> wrappers = new Dictionary<System.Type, IServiceWrapper> ();

		public static void Set<T> (T service)
		{
			if (!wrappers.ContainsKey (typeof(T)))
				wrappers.Add (typeof(T), new ServiceWrapper<T> ());
			ServiceWrapper<T>.instance = service;
		}

		public static T Get<T> ()
		{
			return ServiceWrapper<T>.instance;
		}

		public static bool IsSet<T> ()
		{
			return ServiceWrapper<T>.instance != null;
		}

		/// <summary>
		/// Clears every slot, for a fresh start of the game in the same process.
		/// </summary>
		public static void Reset ()
		{
			foreach (var wrapper in wrappers.Values)
				wrapper.Unset ();
		}
	}
}
