using UnityEngine;
using VellaDor.Utils;
using VellaDor.Utilities;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Appears at the predicted impact point, with no flight, and is rotated to point back at the
    /// weapon's fire position.
    /// </summary>
    public class ThunderBoltProjectile : BaseProjectile
    {
       

        private IBattleController battleController;

        public override void Spawn()
        {
            battleController = ServiceLocator.Get<IBattleController>();

            Vector3 v0_0, impactPoint;
            float K;

            var result = fts.solve_ballistic_arc_lateral(transform.position, speed * 10, targetPosition, target.currentSpeed * target.movementDirection ,
                                    -5, out v0_0, out K, out impactPoint);
            transform.eulerAngles = Vector2.zero;
            // z is set to 0 so the bolt lies on the battle plane, wherever the solver's impact
            // point lands.
            transform.position = new Vector3(impactPoint.x, impactPoint.y, 0);

            var angle = Utilities.MathLib.SmallAngleInSquareTriangle(impactPoint, weapon.transform.position + BattleConstant.FIRE_POSITION_OFFSET);

            // This compares against the raw weapon position, while the angle itself uses the
            // offset fire position.
            if (impactPoint.y >= weapon.transform.position.y)
            {
                angle = 180 - angle;
            }

            transform.eulerAngles = new Vector3(0, 0, angle);
        }

        public override void Fly(float deltaTime)
        {

        }

        public override void ReachedTarget()
        {
            if (target != null && target.IsAlive)
            {
                // Splash hits zombies within AreaDamageRange along x, except the target. Only the
                // target can crit.
                if (weapon.Properties.AreaDamageRange > 0.5f)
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
