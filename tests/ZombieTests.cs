/*
 * Checks that the tutorial zombie survives every tap but its last. On that last tap it counts one
 * kill, pays its first reward in gas and then refuses further clicks. Kills are counted by a
 * listener on the KilledZombie event and compared with the lifetime count the player data keeps.
 */
using System;
using System.IO;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using Xunit;

public class ZombieTests
{
	[Fact]
	public void TheTutorialZombieDiesOnItsLastTapAndPaysItsReward()
	{
		GameStartTests.StartGame(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		IPlayerData player = ServiceLocator.Get<IPlayerData>();
		int kills = 0;
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.KilledZombie, () => kills++);
		ServiceLocator.Get<ZombieController>().GenerateTutorialZombie();
		Engine.Step(10);
		TutorialWalker walker = Engine.FindAll<TutorialWalker>()[0];
		BigDouble gas = player.Detail.gas;

		// Starting at 1 stops one tap short of TapToKill; for example, a TapToKill of 5 gives four
		// taps here.
		for (int tap = 1; tap < walker.Data.TapToKill; tap++)
		{
			walker.walkerItem.SimulateClick();
			Engine.Step(15);
		}
		Assert.Equal(0, kills);
		Assert.Equal(0, player.OtherInfo.LifeTimeZombiesKilled);
		Assert.True(walker.gameObject.activeSelf);

		walker.walkerItem.SimulateClick();
		Engine.Step(15);

		Assert.Equal(1, kills);
		Assert.Equal(1, player.OtherInfo.LifeTimeZombiesKilled);
		Assert.True(player.Detail.gas == gas + walker.Data.Reward[0].RewardBonus);
		Assert.False(walker.gameObject.activeSelf);
		Assert.False(walker.walkerItem.SimulateClick());
		Assert.Empty(Engine.Exceptions);
	}
}
