/*
 * A weapon state that waits a little over a tenth of a second and then switches to the reload
 * state.
 */
using VellaDor.StateKit;
using VellaDor.Utilities;
using UnityEngine;

namespace VellaDor.Zombie.Battle {
	public class WeaponIdleState : SKState<BaseWeaponEntity> {
		private float time = 0;
		public WeaponIdleState () {
		}

		public override void Begin () {
			// Resetting here makes each new visit wait the full delay again.
			time = 0;
		}

		public override void Update (float deltaTime) {
			time += deltaTime;
			if (time > 0.1f) {
				_machine.ChangeState<WeaponReloadState> ();
			}
		}
	}
}
