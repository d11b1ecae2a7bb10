using VellaDor.Utilities;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Eases toward the target's current position. It covers a deltaTime fraction of the remaining
    /// gap each update, so it slows as it closes.
    /// </summary>
    public class FollowingTargetProjectile : BaseProjectile
    {
        public override void Spawn()
        {

        }

        public override void Fly(float deltaTime)
        {
            if (target != null)
                transform.position = Vector3.Lerp(transform.position, target.transform.position, deltaTime);
        }


        /// <summary>
        /// Hits a living target alone; a critical hit deals the critical factor times the damage.
        /// </summary>
        public override void ReachedTarget(){
            if (target != null && target.IsAlive)
            {
                if (Random.value < criticalRate)
                {
                    target.TakeDamage(weapon, damage * BattleConstant.CRITICAL_DAMAGE_FACTOR, true);
                }
                else
                {
                    target.TakeDamage(weapon, damage);
                }
            }
        }

    }
}
