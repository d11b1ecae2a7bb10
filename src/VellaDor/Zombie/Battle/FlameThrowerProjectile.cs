using UnityEngine;
using VellaDor.Utils;
using VellaDor.Utilities;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Instant flame: there is no flight. The fire sprite is aimed at the predicted impact point,
    /// and the hit is resolved on arrival.
    /// </summary>
    public class FlameThrowerProjectile : BaseProjectile
    {
        public GameObject ImpactObject;
        public GameObject FireObject;

        private IBattleController battleController;

        public override void Spawn()
        {
            // Lifetime grows with the room. For example, RoomID 15 gives 0.44 + 0.4 = 0.84 s.
            timeAlive = 0.44f + (0.4f * weapon.RoomID / 15);
            battleController = ServiceLocator.Get<IBattleController>();

            Vector3 v0_0, impactPoint;
            float K;

            // The lead assumes the target walks left, whatever its movementDirection. Only
            // impactPoint is used. Without a target there is no lead.
            var result = fts.solve_ballistic_arc_lateral(transform.position, speed * 10, targetPosition, (target != null ? target.currentSpeed : 0) * Vector3.left,
                                    -5, out v0_0, out K, out impactPoint);
            transform.eulerAngles = Vector2.zero;
            transform.position = weapon.transform.position;
            FireObject.transform.position = weapon.transform.position;

            // When the impact is at or above the weapon, the angle is mirrored to 180 − angle.
            var angle = Utilities.MathLib.SmallAngleInSquareTriangle(impactPoint, weapon.transform.position);

            if (impactPoint.y >= transform.position.y)
            {
                angle = 180 - angle;
            }

            FireObject.transform.eulerAngles = new Vector3(0, 0, angle);
        }

        public override void Fly(float deltaTime)
        {

        }

        public override void ReachedTarget()
        {
            if (target != null && target.IsAlive)
            {
                // Whether splash applies is decided by Baseattackrange, but its width comes from
                // AreaDamageRange.
                if (weapon.rawData.Baseattackrange > 0.5f)
                {
                    for (int i = 0; i < battleController.ZombieCollection.Count; i++)
                    {
                        if (battleController.ZombieCollection[i].transform.position.x <= target.transform.position.x + weapon.Properties.AreaDamageRange)
                        {
                            if (battleController.ZombieCollection[i].transform.position.x >= target.transform.position.x - weapon.Properties.AreaDamageRange && battleController.ZombieCollection[i] != target)
                            {

                                battleController.ZombieCollection[i].TakeDamage(weapon, damage);
                            }
                        }
                    }
                }
                if (Random.value < weapon.Properties.CriticalRate)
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
