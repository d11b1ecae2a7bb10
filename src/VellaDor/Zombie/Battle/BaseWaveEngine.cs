namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// The hooks of a wave's phases, which the wave controller calls: WaveStart when the battle
	/// begins, WaveInMiddleStart as each sub-wave comes, WaveEnd when all are done.
	/// </summary>
	public abstract class BaseWaveEngine {
		public abstract void WaveInIdle ();

		public abstract void WaveStart ();

		public abstract void WaveEnd ();

		public abstract void WaveInMiddleTick ();

		public abstract void WaveInMiddleStart ();
	}
}
