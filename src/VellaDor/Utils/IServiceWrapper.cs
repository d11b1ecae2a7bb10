namespace VellaDor.Utils {

	/// <summary>
	/// Lets ServiceLocator clear a slot without knowing its type.
	/// </summary>
	internal interface IServiceWrapper {

		void Unset ();
	}
}
