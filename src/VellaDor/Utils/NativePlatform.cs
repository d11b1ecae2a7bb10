using UnityEngine;

namespace VellaDor.Utils {

	/// <summary>
	/// What the device platform knows about the installed app.
	/// </summary>
	public class NativePlatform {

		static NativePlatform instance;

		public static NativePlatform Instance {
			get {
				if (instance == null)
					instance = new NativePlatform ();
				return instance;
			}
		}

		public string GetAppVersion ()
		{
			return Application.version;
		}
	}
}
