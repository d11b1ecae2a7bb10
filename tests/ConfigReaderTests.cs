/*
 * Pins how ReadWaveConfig reads the wave sheet: zero-based indices, zombie types and boss flags
 * taken from the codes, a wave cut at its first empty sub-wave, and null past the last wave.
 */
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
	public void SubWaveCodesBecomeZombiesAndUppercaseCodesBecomeBosses()
	{
		// Wave 2: "a4" | "a3", "b2" | "a2", "B1".
		WaveConfig wave = ConfigReader.ReadWaveConfig(1);

		Assert.Equal(ChestType.Common, wave.chestType);
		Assert.Equal(1.1f, wave.UpgradeFactor);
		Assert.Equal(3, wave.TotalSubWave);
		// TotalZombie sums the counts in the codes across all sub-waves: 4 + 3 + 2 + 2 + 1 = 12.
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

		// The empty third sub-wave ends the wave, so both counts stop at 2 and TotalZombie is 3 +
		// 4 = 7.
		Assert.Equal(2, wave.TotalSubWave);
		Assert.Equal(2, wave.SubWaveCollection.Count);
		Assert.Equal(7, wave.TotalZombie);
	}

	[Fact]
	public void AWaveIndexPastTheTableGivesNull()
	{
		// TotalWave() is one past the last zero-based index.
		Assert.Null(ConfigReader.ReadWaveConfig(ConfigReader.TotalWave()));
	}
}
