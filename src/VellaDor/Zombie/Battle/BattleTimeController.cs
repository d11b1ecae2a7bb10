using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// The speed the battle's time runs at: 1 is normal, 0 stops the battle.
	/// </summary>
	public class BattleTimeController : IBattleTimeController {
		public delegate void BattleSpeedChanged (float battleSpeed);

		public event BattleSpeedChanged OnBattleSpeedChanged;

		private float battleSpeed = 1f;

		[PostConstruct]
		public void PostConstruct () {
			ServiceLocator.Set<IBattleTimeController> (this);
		}

		public bool IsStopped {
			get { return battleSpeed <= 0f; }
		}

		public float BattleSpeed {
			get { return battleSpeed; }
			set {
				battleSpeed = value;
				if (OnBattleSpeedChanged != null) {
					OnBattleSpeedChanged (value);
				}
			}
		}
	}
}
