/*
 * Defines a battle controller contract: scene transforms, the wave config, live zombie and weapon
 * entity lists, and counters for gas reward, health, time, kills, spawns and current wave. Four
 * Initial methods do setup, while AutoGenerateZombie and StopAutoGenerateZombie form an on and off
 * pair for spawning.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.Battle {
	public interface IBattleController {
		Transform PoolBin { get; set; }
		Transform battleRoot { get; set; }
		Transform FortressGroundGate { set; get; }
		Transform FortressRivivalGate { set; get; }
		WaveConfig WaveData { get; set; }
		List<BaseZombieEntity> ZombieCollection { get; set; }
		List<BaseWeaponEntity> WeaponCollection { get; set; }
		double BattleGasReward { get; set; }
		int BattleHealth { get; set; }
		int BattleTime { get; set; }
		int TotalKilledZombie { get; set; }
        int TotalZombieGenerated { get; set; }
        int CurrentWaveNumber { get;set; }
		void GeneralInitial();
        void InitialWeapon();
		void InitialZombie();

		void InitialSkill();

		void AutoGenerateZombie();

		void StopAutoGenerateZombie();

		void PrepairDamageText();
	}
}
