using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Flies to a fixed point, then spawns the acid rain projectile there.
    /// </summary>
    public class AcidRainFireBallProjectile : BaseProjectile
    {
        public BaseProjectile mainProjectilePrefab;
        Vector3 direction;

        public override void Fly(float deltaTime)
        {
            transform.position += direction * deltaTime * 30f;
        }

        public override void Spawn()
        {
            // The point is fixed in world space and does not depend on the target.
            targetPosition = new Vector3(-17, 20, -2);
            transform.position = new Vector3(transform.position.x, transform.position.y, -2);
            // Lifetime equals the flight time at 30 units/s. For example, a distance of 60 gives 2
            // seconds.
            timeAlive = Vector3.Distance(transform.position, targetPosition) / 30;

           direction = (targetPosition - transform.position).normalized;
            ServiceLocator.Get<ISoundEngine>().PlaySFX( "SFX_acid_rain_fireball", false);
        }

        public override void ReachedTarget()
        {
            // The rain is spawned at the arrival point and inherits this weapon. It has no target.
            var mainProjectile = ObjectPool.Spawn(mainProjectilePrefab, battleRoot, targetPosition).GetComponent<BaseProjectile>();
            mainProjectile.InitialToFly(null, 2f, 4f, weapon);
        }
    }
}
