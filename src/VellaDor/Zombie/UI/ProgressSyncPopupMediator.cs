/*
 * Compares the player's progress on this device with a copy fetched from the server and lets the
 * player pick one. On register, the mediator adds itself to the popup controller and the service
 * locator, hides its object, wires both choice buttons and listens for a new game-service login
 * and for a successful data load. A login, from the event or from a polling coroutine, sends one
 * server request. The response is kept on SignalManager and written into both panels of the view.
 * The popup opens once no other popup is showing and the game state is Normal, and either choice
 * opens the confirm popup.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service.Server;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class ProgressSyncPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public ProgressSyncPopupView view { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public IGlobalGameState state { get; set; }

		/// <summary>
		/// Read by ProgressSyncSuccessPopupMediator through the service locator: true means the
		/// player picked the device copy, false the server copy.
		/// </summary>
		public bool isUseLocalData = false;

		/// <summary>
		/// Once set, later sync requests from either login path return early.
		/// </summary>
		bool isCallingSynchrnize;

		public override void OnRegister()
		{
			isCallingSynchrnize = false;
			// Registered so the success popup's mediator can read isUseLocalData.
			ServiceLocator.Set<ProgressSyncPopupMediator> (this);
			popupController.PopupDict.Add (GamePopup.ProgressSync, this);
			gameObject.SetActive (false);
			view.btnCloudData.OnClick += UseCloudData;
			view.btnLocalData.OnClick += UseLocalData;
			dispatcher.AddListener(GameEvent.NewLoginToGameService, OnNewLoginToGameService);
			dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);

			routineRunner.StartCoroutine(WaitToCallNewSocialLogin());
		}

		IEnumerator WaitToCallNewSocialLogin(){
			// Checks every six seconds until the key exists, and acts only when the user is
			// authenticated and this popup is not already the current one.
			while (!PlayerPrefs.HasKey ("FirstTimeLoginToGameCenter")) {
				yield return new WaitForSeconds (6f);
				if (Social.localUser.authenticated && popupController.currentPopup != this) {
					if (playerData.OtherInfo.PlayerID != Social.localUser.id) {
						playerData.OtherInfo.PlayerID = Social.localUser.id;
						PlayerPrefs.SetString ("game_center_id", Social.localUser.id);
					}
					// The break ends the polling after this one request, even though the key may
					// still be absent.
					CallGetPlayerDataFromSeverWithNewLogin(playerData.OtherInfo.PlayerID);
					break;
				}
			}
		}

		void UseCloudData()
		{
			isUseLocalData = false;
			popupController.Open (GamePopup.ProgressSyncConfirm);
		}

		void UseLocalData()
		{
			isUseLocalData = true;
			popupController.Open (GamePopup.ProgressSyncConfirm);
		}

		public void Open()
		{
			gameObject.SetActive (true);
			PopupController.OpenWithAnimate (this.transform);
		}

		void CallGetPlayerDataFromSeverWithNewLogin(string userId)
		{
			if (isCallingSynchrnize) {
				return;
			}
			isCallingSynchrnize = true;
			// The close button stays hidden until view.AllowToClose is called, so the player has
			// to pick a side.
			view.allowToClose = false;
			view.btnClose.gameObject.SetActive (false);
			try{
				// Remove the key
				PlayerPrefs.DeleteKey("CanPushDataToServer");
				PlayerPrefs.DeleteKey ("ForcePushDataToServer");
			}catch(Exception e) {
				Debugger.LogError("Delete Key exception: " + e.Message);
			}


			string deviceId = SystemInfo.deviceUniqueIdentifier;
			// The device identifier is sent along with the user id. On success the response is
			// kept on SignalManager and the popup waits for its turn to open.
			GetPlayerDataFromServer (userId, deviceId, response => {
				ServiceLocator.Get<SignalManager>().playerDataResponse = response;
				routineRunner.StartCoroutine(ShowSynchronizePopup ());
			});
		}

		void OnNewLoginToGameService(IEvent payLoad)
		{
			playerData.OtherInfo.PlayerID = (string)payLoad.data;
			CallGetPlayerDataFromSeverWithNewLogin (playerData.OtherInfo.PlayerID);
		}

		/// <summary>
		/// The copy that the loading screen fetched, when the server held more progress than this
		/// device, is offered once the game has loaded.
		/// </summary>
		void OnLoadDataSuccess()
		{
			// Null when no fetch has stored a response yet, in which case nothing is shown.
			PlayerDataResponse response = ServiceLocator.Get<SignalManager>().playerDataResponse;
			if (response != null)
			{
				ShowData (response);
				routineRunner.StartCoroutine(ShowSynchronizePopup ());
			}
		}

		public void GetPlayerDataFromServer(string userId, string deviceId, Action<PlayerDataResponse> successCallback, Action failureCallback = null)
		{
			PlayerDataRequest request = new PlayerDataRequest (userId, deviceId);
			request.Send ().Success (delegate(PlayerDataResponse response) {
				Debugger.Log("Success");

				// An exception from ShowData, such as a missing nested field in the response, is
				// caught here. successCallback is then skipped and failureCallback runs instead.
				try{
					ShowData (response);
					if (successCallback != null)
						successCallback (response);
				}catch(Exception e) {
					if (failureCallback != null)
						failureCallback ();
					Debugger.Log("Response Null " + e.Message);
				}
			}).Failure ((int code, string reason) => {
				if (failureCallback != null)
					failureCallback ();
			});
		}

		/// <summary>
		/// Stores the response, then fills the cloud panel from the response and the local panel
		/// from playerData. Every number is formatted with ConvertToWackyString(2).
		/// </summary>
		void ShowData(PlayerDataResponse response)
		{
			ServiceLocator.Get<SignalManager>().playerDataResponse = response;
			BigDouble gas = response.message.data.info.Detail.Gas.ToBigDouble ();
			BigDouble survivor = response.message.data.info.Detail.Survivor.ToBigDouble ();
			// Diamond is read as a plain number and built with create(value, 0), while gas and
			// survivor are converted with ToBigDouble.
			BigDouble diamond = BigDouble.create (response.message.data.info.Detail.Diamond, 0);

			view.SetCloudData (gas.ConvertToWackyString(2), 
				response.message.data.info.Detail.Level,
				survivor.ConvertToWackyString(2),
				diamond.ConvertToWackyString(2));

			view.SetLocalData (playerData.Detail.gas.ConvertToWackyString(2), 
				playerData.Detail.level,
				playerData.Detail.survivor.ConvertToWackyString(2),
				playerData.Detail.diamond.ConvertToWackyString(2));
		}

		IEnumerator ShowSynchronizePopup()
		{
			// Checks once per frame, so the popup never opens over another popup or outside the
			// Normal state.
			while (popupController.currentPopup != null || state.currentState != GameState.Normal) {
				yield return null;
			}

			popupController.Open (this);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate (this.transform);
		}

		#region IPopupView implementation

		public GamePopup Name {
			get {
				return GamePopup.ProgressSync;
			}
		}

		#endregion
	}


}
