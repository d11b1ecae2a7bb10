/*
 * Runs friend invites and payday, progress sync, the update check and the game service sign-in
 * against a local server process started on a free port. Every start goes through NewProcess,
 * which sets the data folder and server URL in the environment. It also resets the engine, the
 * locator and the HTTP manager singleton's static onClose flag, so each start behaves like a fresh
 * process within one test run. StartGame then loads the Loading scene and steps until room 0 has a
 * view. This StepUntil fails the test after 60 seconds.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.UI;
using Xunit;

/// <summary>
/// Facebook friends and payday, progress sync with the server stand-in, and the game service's sign-in.
/// </summary>
[Collection("Engine")]
public class SocialTests
{
	static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void FriendsInvitedAfterTheLoginAreCountedListedAndStartPaydayWhichAnAdExtends()
	{
		string folder = NewDataFolder();
		// The fake friend list returns these two IDs when the invite is sent.
		Environment.SetEnvironmentVariable("FB_FRIENDS", "1000000000000002,1000000000000003");
		// The first start only saves the friends button as enabled; the second start plays with
		// it.
		GameStartTests.StartGame(folder);
		ButtonEnableData buttons = ServiceLocator.Get<ButtonEnableData>();
		buttons.addFriendsButton = true;
		buttons.Save();
		GameStartTests.StartGame(folder);
		var player = ServiceLocator.Get<IPlayerData>();
		var popups = ServiceLocator.Get<PopupController>();

		// As the login button's UIOpenPopup opens it.
		popups.Open(GamePopup.FacebookLogin);
		Engine.FindAll<FacebookLoginPopupView>()[0].btnLogin.SimulateClick();
		Assert.True(player.OtherInfo.FirstTimeLoginFacebookSucceed);

		Engine.FindAll<AddFriendView>()[0].btnAddFriend.SimulateClick();
		// 31 steps give the invite, the friend list and the payday popup time to update.
		Engine.Step(31);

		Assert.Equal(new[] { "1000000000000002", "1000000000000003" }, player.Detail.friendIDs);
		Assert.Equal(2, player.Detail.totalFriends);
		Assert.Equal(2, player.OtherInfo.TotalInvitedFriends);
		var friendList = Engine.FindAll<FacebookFriendListMediator>()[0];
		Assert.Equal(2, friendList.listItem.Count);
		Assert.Equal("2D 23H 59MIN Left", friendList.view.lbTimeLeft.text);
		Assert.True(player.Bonus.IsFacebookFriendsActivated);
		// Two hours minus the one second that has already counted down.
		Assert.Equal(2 * 3600 - 1, player.Bonus.FacebookTimeRemain);
		var payday = Engine.FindAll<UIFacebookExtendTimePopupView>()[0];
		Assert.Equal(GamePopup.FacebookExtendTime, popups.currentPopup.Name);
		Assert.Equal("TID_PAYDAY_1", payday.lbHeader.text);

		// With no video ready, the network fails the show: payday is not extended.
		Environment.SetEnvironmentVariable("ADS_VIDEO", "none");
		payday.btnAwesome.SimulateClick();
		Engine.Run(5f);
		Environment.SetEnvironmentVariable("ADS_VIDEO", null);
		Assert.True(player.Bonus.FacebookTimeRemain < 2 * 3600);
		// The popup is opened again before the second try.
		popups.Open(GamePopup.FacebookExtendTime);

		payday.btnAwesome.SimulateClick();
		Engine.Run(10f);

		// A finished video adds two hours, and 7 to 17 seconds allow for the 10 s run.
		Assert.InRange(player.Bonus.FacebookTimeRemain, 4 * 3600 - 17, 4 * 3600 - 7);
		Assert.Equal(GamePopup.FacebookExtendTime, popups.currentPopup.Name);
		Assert.Equal("TID_PAYDAY_4", payday.lbHeader.text);
		Assert.Empty(Engine.Exceptions);
		Environment.SetEnvironmentVariable("FB_FRIENDS", null);
	}

	[Fact]
	public void TheLoginButtonTappedWhileThePopupOfTheShopIsOpenClosesItAndOpensTheLoginPopup()
	{
		BoostTests.StartPastTutorial(NewDataFolder());
		var popups = ServiceLocator.Get<PopupController>();
		popups.Open(GamePopup.Shop);
		Engine.Step(10);

		// The first UIOpenPopup the engine finds is the login button. Clicking it must replace the
		// open shop with the login popup.
		Engine.Find<UIOpenPopup>().GetComponent<tk2dUIItem>().SimulateClick();
		Engine.Step(10);

		Assert.Equal(GamePopup.FacebookLogin, popups.currentPopup.Name);
		Assert.False(Engine.FindAll<UIShopView>()[0].gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HigherProgressOnTheServerIsOfferedAndTheCloudCopyChosenIsPlayedAfterTheRestart()
	{
		int port = GameStartTests.FreePort();
		using (Process server = GameStartTests.StartServer(port))
		{
			try
			{
				string folder = NewDataFolder();
				// Another device of this player has pushed level 7.
				NewProcess(folder, port);
				Social.localUser.Authenticate(null);
				Engine.Step();
				CheckTheHighestDataResponse pushed = null;
				// Level 7 and gas "5E+6" are what the server later offers as the cloud copy.
				new CheckTheHighestDataRequest(Social.localUser.id, "other-device", 7, "5E+6").Send().Success(r => pushed = r);
				StepUntil(() => pushed != null);

				StartGame(folder, port);
				var popups = ServiceLocator.Get<PopupController>();
				// The sync popup opens by itself during the start.
				StepUntil(() => popups.currentPopup != null);

				var sync = Engine.FindAll<ProgressSyncPopupView>()[0];
				Assert.Equal(GamePopup.ProgressSync, popups.currentPopup.Name);
				Assert.Equal("7", sync.cloudView.lbLevel.text);
				Assert.Equal("1", sync.localView.lbLevel.text);
				sync.btnCloudData.SimulateClick();
				Assert.Equal(GamePopup.ProgressSyncConfirm, popups.currentPopup.Name);
				Engine.FindAll<ProgressSyncConfirmPopupView>()[0].btnOK.SimulateClick();
				Engine.FindAll<ProgressSyncSuccessPopupView>()[0].btnOK.SimulateClick();
				// Accepting the cloud copy ends with a quit request, after which the next start
				// reads the copy.
				Assert.True(Engine.QuitRequested);

				StartGame(folder, port);

				var player = ServiceLocator.Get<IPlayerData>();
				Assert.Equal(7, player.Detail.level);
				// The gas arrives as the string "5E+6" and must print as the full number.
				Assert.Equal("5000000", player.Detail.gas.ToString());
				// That start reported the copy, so it is not offered again.
				popups = ServiceLocator.Get<PopupController>();
				Assert.Null(popups.currentPopup);
				// Signed in from the settings, the sync asks the server for this player's copy.
				popups.Open(GamePopup.Shop);
				UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();
				shop.view.settings.btnGameCenter.SimulateClick();
				Engine.Step(2);
				shop.view.settings.btnSync.SimulateClick();
				// The sync asks the server for this player's copy, and the test waits until the
				// popup comes back.
				StepUntil(() => popups.currentPopup.Name == GamePopup.ProgressSync);
				Assert.Empty(Engine.Exceptions);
			}
			finally
			{
				server.Kill(true);
			}
		}
	}

	[Fact]
	public void AServerWithANewerVersionStopsTheStartAtTheUpdatePopupOnADeviceWithADecimalComma()
	{
		int port = GameStartTests.FreePort();
		// The server reports 1.5 as the latest version. Under de-DE the decimal separator is a
		// comma, and the start must still see the newer version.
		Environment.SetEnvironmentVariable("GAME_LATEST_VERSION", "1.5");
		CultureInfo culture = CultureInfo.CurrentCulture;
		using (Process server = GameStartTests.StartServer(port))
		{
			try
			{
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				NewProcess(NewDataFolder(), port);
				Program.RegisterScenes();
				SceneManager.LoadScene("Loading");
				Engine.Step();
				UpdatePopup update = Engine.Find<LoadingScene>().updatePopup;
				// Waiting also ends if the rooms load, which would mean the start went past the
				// update popup. The assertion below then fails.
				StepUntil(() => !string.IsNullOrEmpty(update.lbInfo.text) || ServiceLocator.Get<RoomViewModelCollection>() != null);

				Assert.StartsWith("A new version", update.lbInfo.text);
				Assert.Empty(Engine.Exceptions);
			}
			finally
			{
				server.Kill(true);
				// The culture and the version variable are restored even when an assertion fails.
				CultureInfo.CurrentCulture = culture;
				Environment.SetEnvironmentVariable("GAME_LATEST_VERSION", null);
			}
		}
	}

	[Fact]
	public void TheFirstStartSignsInToTheGameServiceAndTheSettingsButtonSignsInOnALaterStart()
	{
		int port = GameStartTests.FreePort();
		using (Process server = GameStartTests.StartServer(port))
		{
			try
			{
				string folder = NewDataFolder();
				StartGame(folder, port);
				// The first start stores the signed-in id under game_center_id once sign-in
				// completes.
				StepUntil(() => PlayerPrefs.HasKey("game_center_id"));
				Assert.True(Social.localUser.authenticated);
				Assert.Equal(Social.localUser.id, PlayerPrefs.GetString("game_center_id"));
				Application.Quit();

				StartGame(folder, port);
				// A later start does not sign in by itself; only the settings button does it.
				Assert.False(Social.localUser.authenticated);
				ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
				UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();
				shop.view.settings.btnGameCenter.SimulateClick();
				Engine.Step(2);

				Assert.True(Social.localUser.authenticated);
				// The button's sprite switches to the signed-in icon.
				Assert.Equal(IconName.GameCenterOn, shop.view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().CurrentSprite.name);
				Assert.Empty(Engine.Exceptions);
			}
			finally
			{
				server.Kill(true);
			}
		}
	}

	// As GameStartTests.StartGame, with the server stand-in at that port.
	static void StartGame(string folder, int port)
	{
		NewProcess(folder, port);
		Program.RegisterScenes();
		SceneManager.LoadScene("Loading");
		// The collection can exist before its views, so the wait needs room 0's view as well. The
		// ten steps after it let the start settle.
		StepUntil(() => ServiceLocator.Get<RoomViewModelCollection>() != null && ServiceLocator.Get<RoomViewModelCollection>()[0].view != null);
		Engine.Step(10);
	}

	// What a new process starts from; the request manager's singleton no longer counts as closed by the last quit.
	static void NewProcess(string folder, int port)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		Engine.Reset();
		ServiceLocator.Reset();
		// onClose is static and private, so it is set through reflection with a null target.
		typeof(Singleton<HTTPRequestManager>).GetField("onClose", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	static void StepUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// Checked before each step, so the test fails with "timed out" once 60 seconds pass.
			Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out");
			Engine.Step();
			Thread.Sleep(1);
		}
	}
}
