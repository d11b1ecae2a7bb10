using System.Collections.Generic;
using VellaDor.Database.Google;
using VellaDor.Zombie.Battle;
using Xunit;

/// <summary>
/// ConfigReader reading the shipped sheets in src/Resources through the engine stand-in's Resources.
/// </summary>
public class ConfigReaderTests
{
	[Fact]
	public void RoomInfoHoldsTheFifteenRoomsInIdOrder()
	{
		List<RoomInfoRawData> rooms = ConfigReader.ReadRoomInfoData();

		Assert.Equal(15, rooms.Count);
		for (int i = 0; i < rooms.Count; i++)
		{
			Assert.Equal(i + 1, rooms[i].ID);
			Assert.True(rooms[i].Baseloadingtime > 0);
		}
		Assert.Equal("Bedroom", rooms[0].Displayname);
		Assert.Equal(4d, rooms[0].Upgradestartingprice);
		Assert.Equal(1.07f, rooms[0].Priceupgradeincreasingperlevel);
	}

	[Fact]
	public void CardLevelsAreListedPerRarityAndEndWithZero()
	{
		Dictionary<RarityType, List<int>> cards = ConfigReader.ReadCardLevelData();

		Assert.Equal(new[] { 1, 2, 4, 10, 20, 50, 100, 200, 400, 800, 0 }, cards[RarityType.COMMON]);
		Assert.Equal(new[] { 1, 2, 3, 6, 10, 20, 40, 80, 150, 300, 0 }, cards[RarityType.RARE]);
		Assert.Equal(new[] { 1, 1, 2, 4, 6, 10, 20, 40, 80, 150, 0 }, cards[RarityType.LEGENDARY]);
	}

	[Fact]
	public void EachChestTypeHasItsOwnRow()
	{
		ChestDataRawData common = ConfigReader.ReadChestData(ChestType.Common);
		ChestDataRawData rare = ConfigReader.ReadChestData(ChestType.Rare);
		ChestDataRawData legendary = ConfigReader.ReadChestData(ChestType.Legendary);

		Assert.Equal(ChestType.Common, common.CHESTTYPE);
		Assert.Equal(5, common.Totalitem);
		Assert.Equal(ChestType.Rare, rare.CHESTTYPE);
		Assert.Equal(10, rare.Totalitem);
		Assert.Equal(3, rare.Maxblueprint);
		Assert.Equal(ChestType.Legendary, legendary.CHESTTYPE);
		Assert.Equal(1, legendary.Legendarycards);
		Assert.Equal(new[] { 0.4f, 0.3f, 0.2f, 0.1f }, legendary.Blueprintprobability);
	}

	[Fact]
	public void TotalWaveCountsTheWaveRows()
	{
		Assert.Equal(10, ConfigReader.TotalWave());
	}

	[Fact]
	public void SubWaveCodesBecomeZombiesAndUppercaseCodesBecomeBosses()
	{
		// Wave 2: "a4" | "a3", "b2" | "a2", "B1".
		WaveConfig wave = ConfigReader.ReadWaveConfig(1);

		Assert.Equal(ChestType.Common, wave.chestType);
		Assert.Equal(1.1f, wave.UpgradeFactor);
		Assert.Equal(3, wave.TotalSubWave);
		Assert.Equal(12, wave.TotalZombie);

		SubWaveConfig last = wave.SubWaveCollection[2];
		Assert.Equal(3, last.TotalZombieType);
		Assert.Equal(ZombieCodeName.Type1, last.SubWaveElementCollection[0].ZombieName);
		Assert.False(last.SubWaveElementCollection[0].IsBoss);
		Assert.Equal(ZombieCodeName.Type1, last.SubWaveElementCollection[1].ZombieName);
		Assert.False(last.SubWaveElementCollection[1].IsBoss);
		Assert.Equal(ZombieCodeName.Type2, last.SubWaveElementCollection[2].ZombieName);
		Assert.True(last.SubWaveElementCollection[2].IsBoss);
	}

	[Fact]
	public void AWaveEndsAtItsFirstEmptySubWave()
	{
		// Wave 1: "a3" | "a4" | nothing.
		WaveConfig wave = ConfigReader.ReadWaveConfig(0);

		Assert.Equal(2, wave.TotalSubWave);
		Assert.Equal(2, wave.SubWaveCollection.Count);
		Assert.Equal(7, wave.TotalZombie);
	}

	[Fact]
	public void AWaveIndexPastTheTableGivesNull()
	{
		Assert.Null(ConfigReader.ReadWaveConfig(ConfigReader.TotalWave()));
	}
}
