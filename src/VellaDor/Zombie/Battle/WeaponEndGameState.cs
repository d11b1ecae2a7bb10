/*
 * A weapon state whose Begin and Update are empty, so a weapon in it neither fires nor changes
 * state by itself.
 */
using VellaDor.StateKit;

namespace VellaDor.Zombie.Battle {
	public class WeaponEndGameState : SKState<BaseWeaponEntity> {
		public WeaponEndGameState () {
			
		}

		public override void Begin () {
		}

		public override void Update (float deltaTime) {
		}
	}
}
