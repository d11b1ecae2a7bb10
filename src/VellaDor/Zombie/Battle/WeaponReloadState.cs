using VellaDor.StateKit;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Clears IsAbleToShoot so the next fire is a change, then waits the reload time and fires.
	/// </summary>
	public class WeaponReloadState : SKState<BaseWeaponEntity> {
		private float time = 0;

		public override void Begin () {
			time = 0;
			_context.IsAbleToShoot = false;
		}

		public override void Update (float deltaTime) {
			time += deltaTime;
			if (time >= _context.Properties.ReloadTime) {
				_machine.ChangeState<WeaponFireState> ();
			}
		}
	}
}
