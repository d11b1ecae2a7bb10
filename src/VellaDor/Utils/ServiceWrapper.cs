/*
 * Holds one static value per type argument T, which Unset resets to T's default.
 */
namespace VellaDor.Utils {

	internal class ServiceWrapper<T> : IServiceWrapper {

		public static T instance = default(T);

		#region IServiceWrapper implementation

		public void Unset ()
		{
			instance = default(T);
		}

		#endregion
	}
}
