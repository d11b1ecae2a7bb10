/*
 * Decides on each start whether the timed sale button shows, picks its discount from the running
 * login count, and slides the button in or out as the game state changes. Start increments the
 * stored login count and registers the button with ButtonController only once the tutorial is
 * done. It shows the button every fifth login from the fifth on. Listeners for state changes and
 * purchases are added only on those logins and are removed after a purchase. Showing the button
 * waits for an internet connection.
 */
using System.Collections;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UIButtonSaleOffMediator : EventMediator
{
	private int playerLoginTime;

	[Inject]
	public UIButtonSaleOffView view { get; set; }

	[Inject]
	public IPopupController popupController { get; set; }

	[Inject]
	public IPlayerData playerData { get; set; }

	[Inject]
	public IRoutineRunner routineRunner { get; set; }

	public override void OnRegister()
	{
		gameObject.transform.localPosition = new Vector3(-62f, 33f, 0f);
		view.btnSaleOff.OnClick += OnButtonClick;
	}

	private void Start()
	{
		playerData.OtherInfo.PlayerLoginTime++;
		playerLoginTime = playerData.OtherInfo.PlayerLoginTime;
		view.IsEnable = false;
		if (!ServiceLocator.Get<TutorialController>().IsDone)
		{
			return;
		}
		ServiceLocator.Get<ButtonController>().AddState(ButtonState.saleOff, view);
		// Logins 5, 10, 15 and so on show the offer; any other count hides the button and adds no
		// listeners.
		if (playerLoginTime <= 4 || playerLoginTime % 5 != 0)
		{
			Hide();
			return;
		}
		view.IsEnable = true;
		int salePercent = 0;
		// offerIndex cycles through six offers: login 5 gives index 0 (50 percent, first version),
		// login 20 gives index 3 (50 percent, second version), and login 35 wraps back to index 0.
		int offerIndex = playerLoginTime / 5 - 1;
		bool isFirstVersion = offerIndex % 6 < 3;
		switch (offerIndex % 6)
		{
		case 0:
			salePercent = 50;
			break;
		case 1:
			salePercent = 30;
			break;
		case 2:
			salePercent = 20;
			break;
		case 3:
			salePercent = 50;
			break;
		case 4:
			salePercent = 30;
			break;
		case 5:
			salePercent = 20;
			break;
		}
		view.SetSaleText(string.Format(I2.Loc.ScriptLocalization.Get("TID_BTN_SALEOFF_PERCENT"), salePercent));
		ServiceLocator.Get<SaleOffPopUpMediator>().SetData(salePercent, isFirstVersion, offerIndex % 6);
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameSate);
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuySaleOff, OnBuySaleOff);
		Show();
	}

	private void OnChangeGameSate()
	{
		// The normal state is the home screen; any other state slides the button away.
		if (ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
		{
			Hide();
		}
		else
		{
			Show();
		}
	}

	private void Show()
	{
		routineRunner.StartCoroutine(WaitInternet());
	}

	private IEnumerator WaitInternet()
	{
		while (!HTTPRequestManager.IsInternetAvailable())
		{
			// Polls every two seconds with no limit; the button slides in only once a connection
			// is seen.
			yield return new WaitForSeconds(2f);
		}
		view.Appear(true);
	}

	private void OnBuySaleOff()
	{
		Hide();
		ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.ChangeGameState, OnChangeGameSate);
		ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuySaleOff, OnBuySaleOff);
	}

	private void Hide()
	{
		view.Appear(false);
	}

	private void OnButtonClick()
	{
		// The button is disabled on click, so a later Appear(true) slides it off-screen instead of
		// in.
		view.IsEnable = false;
		ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
		popupController.Open(GamePopup.SaleOff);
	}
}
