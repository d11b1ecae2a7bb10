using VellaDor.StateKit;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Begins on each fire; on the next tick, once InitialToFly has set the projectile up, it
	/// spawns it and lets it stand (Stationary) or fly.
	/// </summary>
	public class ProjectileInitState : SKState<BaseProjectile> {
		public override void Update (float deltaTime) {
			_context.IsAlraadyInit = true;
			_context.Spawn ();
			if (_context.movementType == MovementType.Stationary) {
				_machine.ChangeState<ProjectileStationaryState> ();
			} else {
				_machine.ChangeState<ProjectileFlyingState> ();
			}
		}
	}
}
