/*
 * A class with only an empty constructor; it holds no state and has no behaviour.
 */
using VellaDor.Utils;
using VellaDor.Database.Google;

namespace VellaDor.Zombie.Battle {
	public class TutorialWaveEngine {

		public TutorialWaveEngine () {
			
		}

	}
}
