using strange.extensions.signal.impl;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// The battle's signals; cameraShakingSignal carries a BattleConstant.CameraShakingType as int.
	/// </summary>
	public class BattleSignalManager {
		public Signal<int> cameraShakingSignal = new Signal<int> ();

		[PostConstruct]
		public void PostConstruct () {
			ServiceLocator.Set (this);
		}
	}
}
