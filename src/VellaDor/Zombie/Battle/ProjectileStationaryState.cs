using VellaDor.StateKit;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// A projectile that does not travel stays timeAlive seconds, then reaches its target.
	/// </summary>
	public class ProjectileStationaryState : SKState<BaseProjectile> {
		private float time;

		public override void Begin () {
			time = 0;
		}

		public override void Update (float deltaTime) {
			_context.Fly (deltaTime);
			time += deltaTime;
			if (time >= _context.timeAlive) {
				_machine.ChangeState<ReachedTargetState> ();
			}
		}
	}
}
