/*
 * On entry, sets the weapon able to shoot, which fires through the weapon AI only if the flag was
 * false, and then moves straight on to the reload state.
 */
using VellaDor.StateKit;

namespace VellaDor.Zombie.Battle {
	public class WeaponFireState : SKState<BaseWeaponEntity> {
		public WeaponFireState () {
		}

		public override void Begin () {
			_context.IsAbleToShoot = true;
			_machine.ChangeState<WeaponReloadState> ();
		}

		public override void Update (float deltaTime) {
		}
	}
}
