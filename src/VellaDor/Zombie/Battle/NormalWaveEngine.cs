/*
 * A wave engine whose idle, start, middle and end overrides have empty bodies, so none of those
 * stages does anything here.
 */
using VellaDor.Utils;
using VellaDor.Database.Google;


namespace VellaDor.Zombie.Battle {
	public class NormalWaveEngine : BaseWaveEngine {


		public NormalWaveEngine () {
		}

		public override void WaveInIdle () {
	
		}

		public override void WaveStart() {
		}

	
		public override void WaveEnd () {

		}


		public override void WaveInMiddleTick() {
			
		}
		public override void WaveInMiddleStart() {
			
		}
		
	}
}
