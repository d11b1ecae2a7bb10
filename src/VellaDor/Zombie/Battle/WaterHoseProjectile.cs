using UnityEngine;
using VellaDor.Utils;
using VellaDor.Utilities;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// An instant water jet. The stream is drawn from an offset nozzle toward the predicted impact
    /// point.
    /// </summary>
    public class WaterHoseProjectile : BaseProjectile
    {
        public GameObject ImpactObject;
        public GameObject WaterFallObject;
        /// <summary>
        /// The nozzle sits 4 units right of and 1 unit below the weapon.
        /// </summary>
        static Vector3 WATERHOSE_POSITION_OFFSET = new Vector3(4f, -1f, 0);

        private IBattleController battleController;

        public override void Spawn()
        {
            // Lifetime grows with the room. For example, RoomID 15 gives 0.2 + 0.4 = 0.6 s.
            timeAlive = 0.2f + (0.4f * weapon.RoomID / 15);
            if (battleController == null)
            {
                battleController = ServiceLocator.Get<IBattleController>();
            }
            transform.eulerAngles = Vector2.zero;
            transform.position = weapon.transform.position;
            WaterFallObject.transform.position = weapon.transform.position + WATERHOSE_POSITION_OFFSET;
            
            Vector3 v0_0, impactPoint;
            float K;

            // The lead assumes the target walks left. Only impactPoint is used.
            var result = fts.solve_ballistic_arc_lateral(transform.position, speed * 10, targetPosition, target.currentSpeed * Vector3.left,
                                    -5, out v0_0, out K, out impactPoint);

            var angle = Utilities.MathLib.SmallAngleInSquareTriangle(impactPoint, WaterFallObject.transform.position);

            // This compares against the weapon position, while the angle is measured from the
            // nozzle.
            if (impactPoint.y >= transform.position.y)
            {
                angle = 180 - angle;
            }

            WaterFallObject.transform.eulerAngles = new Vector3(0, 0, angle);

        }

        public override void Fly(float deltaTime)
        {
        }

        public override void ReachedTarget()
        {
            if (target != null && target.IsAlive)
            {
                // Whether splash applies is decided by Baseattackrange, while its width uses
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
