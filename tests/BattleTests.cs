using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Battle;
using Xunit;

/// <summary>
/// The battle fought through the game's own code: rooms built and armed through the game's signals, then the battle
/// started as the lobby starts it.
/// </summary>
public class BattleTests
{
	// A new player builds the first rooms, with gas given through the game's signal, and equips one named weapon in
	// each of the first rooms; the battle is then set up and its zombies set coming.
	static IBattleController StartBattle(int rooms, params string[] weapons)
	{
		var models = GameStartTests.StartGame(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		var binder = ((MVCSContext)Engine.Find<ZombieContextView>().context).injectionBinder;
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(BigDouble.create(1, 9), true);
		for (int i = 0; i < rooms; i++)
		{
			models[i].view.btnBuildFloor.SimulateClick();
			Engine.Step(3);
		}
		for (int i = 0; i < weapons.Length; i++)
		{
			binder.GetInstance<ChangeQuantityWeaponCardQuantitySignal>().Dispatch(weapons[i], 1);
			binder.GetInstance<EquipWeaponAndAbilitySignal>().Dispatch(weapons[i], i + 1);
		}
		// The fight's rolls (zombie kinds, critical hits) are the same on every run.
		UnityEngine.Random.InitState(1);
		var battle = ServiceLocator.Get<IBattleController>();
		battle.GeneralInitial();
		battle.InitialWeapon();
		battle.InitialZombie();
		battle.InitialSkill();
		battle.AutoGenerateZombie();
		return battle;
	}

	static void FightToTheEnd()
	{
		for (int second = 0; second < 300 && ServiceLocator.Get<GameGlobalState>().currentState == GameState.Battle; second++)
		{
			Engine.Run(1f);
		}
	}

	static void RunUntil(Func<bool> condition)
	{
		for (int frame = 0; frame < 3000 && !condition(); frame++)
		{
			Engine.Step();
		}
	}

	[Fact]
	public void FourArmedRoomsKillTheFirstWaveAndWin()
	{
		var battle = StartBattle(4, "AlarmClock", "SeedsSpitter", "ElectricGenerator", "ExpiredCanned");
		Assert.Equal(GameState.Battle, ServiceLocator.Get<GameGlobalState>().currentState);
		Assert.Equal(4, battle.WeaponCollection.Count);

		FightToTheEnd();

		var player = ServiceLocator.Get<IPlayerData>();
		Assert.Equal(GameState.BattleLobby, ServiceLocator.Get<GameGlobalState>().currentState);
		Assert.Equal(7, battle.TotalZombieGenerated);
		Assert.Equal(7, battle.TotalKilledZombie);
		Assert.True(battle.BattleGasReward > 0);
		Assert.Equal(BattleConstant.FORTRESS_HEALTH, battle.BattleHealth);
		Assert.Equal(1, player.Detail.totalOfWinningBattle);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithNoWeaponTheZombiesReachTheFortressAndTheBattleIsLost()
	{
		var battle = StartBattle(4);

		FightToTheEnd();

		var player = ServiceLocator.Get<IPlayerData>();
		Assert.Equal(GameState.BattleLobby, ServiceLocator.Get<GameGlobalState>().currentState);
		Assert.Equal(0, battle.BattleHealth);
		Assert.Equal(0, battle.TotalKilledZombie);
		Assert.Equal(1, player.Detail.totalOfLosingBattle);
		Assert.Equal(0, player.Detail.totalOfWinningBattle);
	}

	[Fact]
	public void ACriticalHitDealsTheCriticalFactorTimesTheDamage()
	{
		var battle = StartBattle(1, "AlarmClock");
		BaseWeaponEntity weapon = battle.WeaponCollection[0];
		double damage = weapon.Properties.Damage;

		weapon.Properties.CriticalRate = 1f;
		RunUntil(() => weapon.TotalDamage > 0);
		Assert.Equal(damage * BattleConstant.CRITICAL_DAMAGE_FACTOR, weapon.TotalDamage, 6);

		weapon.Properties.CriticalRate = 0f;
		RunUntil(() => weapon.TotalDamage > damage * BattleConstant.CRITICAL_DAMAGE_FACTOR);
		Assert.Equal(damage * (BattleConstant.CRITICAL_DAMAGE_FACTOR + 1), weapon.TotalDamage, 6);
	}

	[Fact]
	public void AGrenadeSplashHitsTheZombiesWithinItsAreaOnly()
	{
		var battle = StartBattle(1, "ExpiredCanned");
		BaseWeaponEntity weapon = battle.WeaponCollection[0];
		RunUntil(() => battle.ZombieCollection.Count == 3);
		var zombies = battle.ZombieCollection;
		float area = weapon.Properties.AreaDamageRange;
		double fullHP = zombies[0].currentHP;
		// The first is the target; the second stands inside the splash, the third outside it, though still in range.
		zombies[0].transform.position = new Vector3(20f, -36f, 0f);
		zombies[1].transform.position = new Vector3(20f + area - 1f, -36f, 0f);
		zombies[2].transform.position = new Vector3(20f + area + 1f, -36f, 0f);

		RunUntil(() => weapon.TotalDamage > 0);

		Assert.Same(zombies[0], weapon.LastHitZombie);
		Assert.True(zombies[0].currentHP < fullHP);
		Assert.True(zombies[1].currentHP < fullHP);
		Assert.Equal(fullHP, zombies[2].currentHP);
	}

	[Fact]
	public void AFlamethrowerThatNeedsNoTargetFiresItsFlameAndTheFlameEnds()
	{
		var battle = StartBattle(1, "Flamethrower");
		BaseWeaponEntity weapon = battle.WeaponCollection[0];
		weapon.Properties.IsNeededToFindTarget = false;
		RunUntil(() => weapon.LastFireProjectile != null);
		BaseProjectile flame = weapon.LastFireProjectile;

		RunUntil(() => flame.projectileState == ProjectileState.Stop);
		Assert.Equal(ProjectileState.Stop, flame.projectileState);
		Assert.Empty(Engine.Exceptions);
	}
}
