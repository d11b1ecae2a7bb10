using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Passes the battle's wave phases on to its wave engine.
	/// </summary>
	public class ZombieWaveController : IZombieWaveController {
		private BaseWaveEngine waveEngine = new NormalWaveEngine ();

		[PostConstruct]
		public void PostConstruct () {
			ServiceLocator.Set<IZombieWaveController> (this);
		}

		public void BattleBegin () {
			waveEngine.WaveStart ();
		}

		public void NextWave () {
			waveEngine.WaveInMiddleStart ();
		}

		public void FinishedAllWave () {
			waveEngine.WaveEnd ();
		}
	}
}
