/*
 * Holds the views and a mediator for the sync flow. ProgressSyncPopupView fills its local and
 * cloud panels from strings the mediator passes in, and controls whether it can be closed.
 * ProgressSyncSuccessPopupMediator registers its popup and stores the fetched server response when
 * the popup opens. When the server copy was chosen, it also sets a flag, and its OK button quits
 * the application.
 */
using VellaDor.Utils;
using Newtonsoft.Json;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

namespace VellaDor.Zombie.UI {
  /// <summary>
  /// Groups the four labels of one panel. The view holds one for the device and one for the server.
  /// </summary>
  [Serializable]
	public class SyncDataView
	{
		public tk2dTextMesh lbLevel;
		public tk2dTextMesh lbGas;
		public tk2dTextMesh lbDiamond;
		public tk2dTextMesh lbSurvivor;
	}

	public class ProgressSyncPopupView : View
	{
		public tk2dUIItem btnCloudData;
		public tk2dUIItem btnLocalData;
		public SyncDataView localView;
		public SyncDataView cloudView;
		public tk2dUIItem btnClose;

		/// <summary>
		/// The sync mediator clears this while a request is underway, and AllowToClose sets it back
		/// and shows the close button again.
		/// </summary>
		public bool allowToClose = true;


		internal void SetLocalData (string gas, int level, string survivor, string diamond)
		{
			SetData (gas, level, survivor, diamond, localView);
		}

		internal void SetCloudData (string gas, int level, string survivor, string diamond)
		{
			SetData (gas, level, survivor, diamond, cloudView);
		}

		private void SetData(string gas, int level, string survivor, string diamond, SyncDataView source)
		{
			source.lbDiamond.text = diamond;
			source.lbLevel.text = level.ToString ();
			source.lbGas.text = gas;
			source.lbSurvivor.text = survivor;
		}

		public void AllowToClose () {
			allowToClose = true;
			btnClose.gameObject.SetActive (true);
		}
	}

  public class ProgressSyncSuccessPopupMediator: EventMediator, IPopupView
  {
    [Inject]
    public ProgressSyncSuccessPopupView view { get; set; }

    [Inject]
    public IPopupController popupController { get; set; }
    [Inject]
    public VellaDor.Zombie.Service.Server.PlayerDataResponse playerDataResponse { get; set; }

    public override void OnRegister()
    {
      popupController.PopupDict.Add(GamePopup.ProgressSyncSuccess, this);
      gameObject.SetActive(false);

      // Pressing OK quits the application.
      view.btnOK.OnClick += delegate {
        Application.Quit();
      };
    }

    public void Open()
    {
      gameObject.SetActive(true);
      // Serializes the response held on SignalManager to JSON and saves it under a fixed name each
      // time the popup opens, whichever side was chosen.
      SaveGame.Instance.Save(JsonConvert.SerializeObject(ServiceLocator.Get<SignalManager>().playerDataResponse), "serverData.alley?tag=server");
      // AllowUsingServerData is set to 1 only when the player chose the server copy.
      if (!ServiceLocator.Get<ProgressSyncPopupMediator>().isUseLocalData)
      {
        PlayerPrefs.SetInt("AllowUsingServerData", 1);
      }
      PopupController.OpenWithAnimate(transform);
    }

    public void Close()
    {
      PopupController.CloseWithAnimate(transform);
    }

    // implement IPopupView
    public GamePopup Name
    {
      get { return GamePopup.ProgressSyncSuccess; }
    }
  }

  public class ProgressSyncSuccessPopupView: View
  {
    public tk2dUIItem btnOK;
  }
}
