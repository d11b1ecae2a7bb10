/*
 * Covers game services driven through the environment and the ServiceLocator. ADS_VIDEO picks how
 * a rewarded video ends; the music mute must persist across a restart; and a toolbox drop is
 * rolled from Unity's random generator on a tap. View<T> returns the first object of a type the
 * engine finds, which the tests use for popups that exist only once.
 */
using System;
using System.IO;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;
using Xunit;

public class ServicesTests
{
	static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	static T View<T>() where T : UnityEngine.Object
	{
		return Engine.FindAll<T>()[0];
	}

	[Fact]
	public void AFinishedVideoGivesItsRewardASkippedOneNoneAndNoVideoOpensTheNoInternetPopup()
	{
		GameStartTests.StartGame(NewDataFolder());
		var player = ServiceLocator.Get<IPlayerData>();
		var popups = ServiceLocator.Get<PopupController>();
		var backdrop = View<UIPopupPanelView>().fadeBG.gameObject;
		// ADS_VIDEO is always cleared in the finally block, so later tests see finished videos
		// even if an assertion here fails.
		try
		{
			// Skipped: the wheel's offer stays open behind its video; the skip fades the backdrop back.
			Environment.SetEnvironmentVariable("ADS_VIDEO", "skip");
			// These two timers put the wheel overview in the state where it offers a video.
			player.Detail.saleManOfferTime = 10;
			player.Detail.luckySpinOfferTimeRemain = 0;
			popups.Open(GamePopup.LuckSpinOverview);
			Engine.Step(30);
			Assert.True(backdrop.activeSelf);
			View<LuckyWheelOverviewView>().btnGetOneLucky.SimulateClick();
			Engine.Step(120);
			Assert.False(backdrop.activeSelf);
			// A skipped video is not counted as watched.
			Assert.Equal(0, player.OtherInfo.WatchingAdsTimes);
			popups.CloseCurrentPopup();

			// No video: the comeback's daily double opens the no-internet popup.
			Environment.SetEnvironmentVariable("ADS_VIDEO", null);
			popups.Open(GamePopup.CommingBack);
			Environment.SetEnvironmentVariable("ADS_VIDEO", "none");
			View<CommingBackPopupView>().btnCollectNow.SimulateClick();
			Assert.Equal(GamePopup.NoInternet, popups.currentPopup.Name);
			View<NoInternetPopupView>().gotItButton.SimulateClick();

			// Finished: the daily double is used.
			Environment.SetEnvironmentVariable("ADS_VIDEO", null);
			popups.Open(GamePopup.CommingBack);
			View<CommingBackPopupView>().btnCollectNow.SimulateClick();
			Engine.Step(120);
			// Only the finished video counts, so the count is 1 after the skip and the failure.
			Assert.Equal(1, player.OtherInfo.WatchingAdsTimes);
			Assert.NotEqual(0L, player.OtherInfo.LastTimeUseDailyDouble);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			Environment.SetEnvironmentVariable("ADS_VIDEO", null);
		}
	}

	[Fact]
	public void TheMusicToggleMutesTheSoundEngineAndItStaysMutedAfterARestart()
	{
		string folder = NewDataFolder();
		GameStartTests.StartGame(folder);
		Assert.False(ServiceLocator.Get<ISoundEngine>().IsMuteMusic());

		ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
		ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.ToggleBtns[(int)ShopTabDefine.Settings].uiItem.SimulateClick();
		ServiceLocator.Get<UIShopMediator>().view.settings.btnMusic.SimulateClick();
		Assert.True(ServiceLocator.Get<ISoundEngine>().IsMuteMusic());
		Engine.Pause(true);

		GameStartTests.StartGame(folder);
		Assert.True(ServiceLocator.Get<ISoundEngine>().IsMuteMusic());
	}

	[Fact]
	public void AToolboxWonOnATapShowsItsNotice()
	{
		string folder = NewDataFolder();
		var rooms = GameStartTests.StartGame(folder);
		// The built room, finished tutorial and tap level are saved by the pause. The restart then
		// runs the tap on loaded data.
		rooms[0].view.btnBuildFloor.SimulateClick();
		var player = ServiceLocator.Get<IPlayerData>();
		player.Tutorial.IsDone = true;
		player.Tap.Level = 1;
		Engine.Pause(true);
		rooms = GameStartTests.StartGame(folder);

		// A seed whose first roll wins the tap's 1 in 2000 chance.
		int seed = 0;
		do
		{
			// Seeds are tried from 1 upward until the first value drawn is at most 0.0005.
			UnityEngine.Random.InitState(++seed);
		} while (UnityEngine.Random.value > 0.0005f);
		// The check in the loop used up that first value, so the seed is set again before the tap
		// draws it.
		UnityEngine.Random.InitState(seed);
		rooms[0].view.roomUI.SimulateClick();
		Engine.Step(30);

		var notice = View<UIIngameNotificationView>();
		Assert.True(notice.notificationObject.activeSelf);
		// The notice text must equal the localized string for that key, not the key itself.
		Assert.Equal(I2.Loc.ScriptLocalization.Get("TID_TOOLBOXRW_2"), notice.lbMessage.text);
		Assert.Equal(1, ServiceLocator.Get<IPlayerData>().Detail.toolbox);
	}
}
