using UnityEngine;
using VellaDor.StateKit;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// The projectile's end: it deals its hit, leaves its explosion (on the ground with
	/// explosionInGround) and its impact sound, stops and goes back to the pool.
	/// </summary>
	public class ReachedTargetState : SKState<BaseProjectile> {
		public override void Begin () {
			IBattleController battleController = ServiceLocator.Get<IBattleController> ();
			_context.ReachedTarget ();
			if (_context.IsExplosionWhenReachTheTarget) {
				Vector3 position = _context.transform.position;
				if (_context.explosionInGround) {
					position.y = battleController.FortressGroundGate.position.y;
				}
				ObjectPool.Spawn (_context.explosionPrefab, _context.battleRoot, position);
			}
			if (_context.IsAvailableSoundWhenReachedTarget) {
				ServiceLocator.Get<ISoundEngine> ().PlaySFX (_context.impactSFXName);
			}
			_context.projectileState = ProjectileState.Stop;
			_context.gameObject.Recycle (battleController.PoolBin);
		}

		public override void Update (float deltaTime) {
		}
	}
}
