/*
 * Holds the login button and its effect object, and shows the effect by default or hides it when
 * passed false.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie
{
	public class FacebookLoginPopupView : View
	{
		// ----- Components -----
		public tk2dUIItem btnLogin;
		public GameObject fxButtonLogin;

		public void ActiveLoginButtonEfffect(bool isActive = true)
		{
			fxButtonLogin.SetActive(isActive);
		}
	}
}
