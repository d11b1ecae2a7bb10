/*
 * Declares the three wave-flow calls: BattleBegin, NextWave and FinishedAllWave.
 */
namespace VellaDor.Zombie.Battle {
	public interface IZombieWaveController {
		void BattleBegin();

		void NextWave();

		void FinishedAllWave();
	}
}
