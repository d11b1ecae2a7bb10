/*
 * Exposes a read-write battle speed, a read-only stopped flag and a BattleSpeedChanged event.
 */
namespace VellaDor.Zombie.Battle {
	public interface IBattleTimeController {
		event BattleTimeController.BattleSpeedChanged OnBattleSpeedChanged;
		bool IsStopped { get; }
		float BattleSpeed { get; set; }
	}
}
