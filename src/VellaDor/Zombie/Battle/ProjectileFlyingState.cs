using UnityEngine;
using VellaDor.StateKit;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Flies the projectile until it meets its target, its target is gone, or its life is over:
	/// timeAlive seconds, or for LifeTimeType.Distance once it has come as far along x as its
	/// target position. With UsingCustomFlying, CustomOnFlying decides instead.
	/// </summary>
	public class ProjectileFlyingState : SKState<BaseProjectile> {
		private float time;

		public override void Begin () {
			time = 0;
			if (_context.IsAvailableSoundWhenFlying) {
				ServiceLocator.Get<ISoundEngine> ().PlaySFX (_context.flyingSFXName);
			}
		}

		public override void Update (float deltaTime) {
			_context.Fly (deltaTime);
			if (_context.UsingCustomFlying) {
				_context.CustomOnFlying ();
				return;
			}
			time += deltaTime;
			Vector3 position = _context.transform.position;
			bool ended;
			if (_context.lifeTimeType == LifeTimeType.Time) {
				ended = time >= _context.timeAlive;
			} else {
				ended = (position.x - _context.targetPosition.x) * Mathf.Sign (_context.targetPosition.x - _context.spawnPosition.x) >= 0;
			}
			BaseZombieEntity target = _context.target;
			if (target != null) {
				ended |= !target.IsAlive || CollisionTools.Is2DIntersectBetweenRectangleAndCircle (position, _context.col, target.transform.position, target.col);
			}
			if (ended) {
				_machine.ChangeState<ReachedTargetState> ();
			}
		}
	}
}
