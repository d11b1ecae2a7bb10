/*
 * Checks that player data survives a save and load. Each test points GAME_DATA_DIR at a new temp
 * folder, resets the ServiceLocator, and saves a filled PlayerData under the flatbuffers key. It
 * then loads that file into a fresh PlayerData and compares fields, or checks the changes made on
 * load. The last test pins the short-number format that other tests compare UI labels against.
 */
using System;
using System.IO;
using Vellador.Flatbuffer;
using Vellador.SaveGame;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Controller;
using Xunit;

public class PlayerDataTests
{
	[Fact]
	public void ASavedPlayerLoadsIntoAFreshPlayerFieldForField()
	{
		// The folder is set before the locator is reset, so this test's save and load never meet
		// another test's file.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N")));
		ServiceLocator.Reset();
		var saved = new PlayerData();
		saved.Detail.gas = BigDouble.create(2.5, 31);
		saved.Detail.diamond = 120;
		saved.Detail.roomIDUlockedCollection.AddRange(new[] { 1, 2, 3 });
		saved.Detail.totalFriends = 1;
		saved.Detail.friendIDs = new[] { "friend-1" };
		saved.Tutorial.IsDone = true;
		saved.Tutorial.IsShowBluePrintStep = true;
		saved.Tutorial.FirstTimeOpenChestState = 2;
		saved.Car.Name = "Truck";
		saved.Car.Level = 3;
		saved.Car.DistanceBonus = 1.5f;
		saved.OtherInfo.IsShowedManagerInstruction = true;
		saved.SaveToFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);

		var loaded = new PlayerData();
		Assert.True(loaded.LoadFromFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS));

		Assert.True(loaded.Detail.gas == BigDouble.create(2.5, 31));
		Assert.True(loaded.Detail.diamond == 120);
		Assert.Equal(new[] { 1, 2, 3 }, loaded.Detail.roomIDUlockedCollection);
		// totalRoomIDUnlocked is never set on the saved object, yet it loads as 3, which is the
		// length of the restored list.
		Assert.Equal(3, loaded.Detail.totalRoomIDUnlocked);
		Assert.Equal(new[] { "friend-1" }, loaded.Detail.friendIDs);
		Assert.True(loaded.Tutorial.IsDone);
		Assert.True(loaded.Tutorial.IsShowBluePrintStep);
		Assert.Equal(2, loaded.Tutorial.FirstTimeOpenChestState);
		Assert.Equal("Truck", loaded.Car.Name);
		Assert.Equal(3, loaded.Car.Level);
		Assert.Equal(1.5f, loaded.Car.DistanceBonus);
		Assert.True(loaded.OtherInfo.IsShowedManagerInstruction);
	}

	[Fact]
	public void LoadingARecordOfAnOpenedChestMarksTheChestShopStepShown()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N")));
		ServiceLocator.Reset();
		var saved = new PlayerData();
		// State 1 with the chest counter at 0 is the saved record that the load adjusts. It then
		// marks the chest shop step shown and moves the counter into 1..2.
		saved.Tutorial.FirstTimeOpenChestState = 1;
		saved.Detail.nextMovingRewardChest = 0;
		saved.SaveToFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);

		var loaded = new PlayerData();
		loaded.LoadFromFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);

		Assert.True(loaded.Tutorial.IsShowChestShopStep);
		Assert.InRange(loaded.Detail.nextMovingRewardChest, 1, 2);
	}

	[Fact]
	public void WackyStringsChangeSuffixAtEachPowerOfAThousand()
	{
		// Init runs before any formatting.
		ZombieMath.Init();
		// Below 1000 the number prints as a plain integer with no decimals. From 1000 on it is
		// scaled by powers of a thousand, shown with two decimals and a suffix.
		Assert.Equal("999", ZombieMath.ConvertToWackyString(new BigDouble(999)));
		Assert.Equal("1.00K", ZombieMath.ConvertToWackyString(new BigDouble(1000)));
		Assert.Equal("999.50K", ZombieMath.ConvertToWackyString(new BigDouble(999999)));
		Assert.Equal("1.23M", ZombieMath.ConvertToWackyString(new BigDouble(1234567)));
		Assert.Equal("1.00AA", ZombieMath.ConvertToWackyString(BigDouble.create(1, 15)));
		// 1e91 is 10 units of the ZZ suffix. From 1e93 on, the formatter falls back to exponent
		// form.
		Assert.Equal("10.00ZZ", ZombieMath.ConvertToWackyString(BigDouble.create(1, 91)));
		Assert.Equal("1.00E+93", ZombieMath.ConvertToWackyString(BigDouble.create(1, 93)));
	}
}
