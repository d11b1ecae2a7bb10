/*
 * Runs the Facebook login popup. On registration it publishes itself to the service locator, hooks
 * the login button, adds itself to the popup controller's dictionary under FacebookLogin and hides
 * its game object. Clicking login starts a Facebook login and closes the current popup at once,
 * without waiting for the result. The login callback only sets the player's first-success flag,
 * and only when the login succeeded.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie
{
	public class FacebookLoginPopupMediator : EventMediator, IPopupView
	{
		// ---------------- Injection ----------------------
		[Inject]
		public FacebookLoginPopupView view { get; set;}

		[Inject(SocialServiceProvider.Facebook)]
		public ISocialService socialService { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		public override void OnRegister ()
		{
			ServiceLocator.Set<FacebookLoginPopupMediator>(this);

			// click btn login
			view.btnLogin.OnClick += View_btnLogin_OnClick;

			// add FacebookLogin popup to popup dictionary
			popupController.PopupDict.Add(GamePopup.FacebookLogin, this);

			// close popup 
			gameObject.SetActive (false);
		}

		private void View_btnLogin_OnClick ()
		{
			socialService.Login (FacebookLoginCallback);
			// The popup closes right after the request is sent, so the callback may run after the
			// popup is already gone.
			popupController.CloseCurrentPopup (true);
		}

		private void FacebookLoginCallback (bool login)
		{
			if (login && !playerData.OtherInfo.FirstTimeLoginFacebookSucceed)
				playerData.OtherInfo.FirstTimeLoginFacebookSucceed = true;
		}

		#region IPopupView implementation

		public void Open ()
		{
			PopupController.OpenWithAnimate (this.transform);
		}

		public void Close ()
		{
			// The button effect is turned off before the close animation starts, so the popup does
			// not reopen with it still showing.
			view.ActiveLoginButtonEfffect(false);
			PopupController.CloseWithAnimate (this.transform);
		}

		public GamePopup Name {
			get { return GamePopup.FacebookLogin; }
		}

		#endregion
	}
}
