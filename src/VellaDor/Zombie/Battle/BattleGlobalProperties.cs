/*
 * Creates one AdditionalData after injection and publishes itself as IBattleGlobalProperties, so
 * battle code can share it through the ServiceLocator.
 */
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	public class BattleGlobalProperties : IBattleGlobalProperties {
		public AdditionalData additionalData { get; set; }

		[PostConstruct]
		public void PostConstruct () {
			additionalData = new AdditionalData ();
			ServiceLocator.Set<IBattleGlobalProperties> (this);
		}
	}
}
