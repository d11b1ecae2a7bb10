using VellaDor.Utilities;
using UnityEngine;
using VellaDor.Utils;
using AssemblyCSharp;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Follows a ballistic arc aimed to lead a moving target. Position is integrated from the
    /// previous step, Verlet style.
    /// </summary>
    public class CurveProjectile : BaseProjectile
    {
        public Vector3 lastPos;
        public Vector3 impulse;
        public float gravity;
        IBattleController battleController;

        public void Initialize(Vector3 pos, float gravity)
        {
            // lastPos is set to the current position, so the first step has no carried velocity.
            // The pos argument is unused.
            lastPos = transform.position;
            impulse = Vector3.zero;
            this.gravity = gravity;
        }

        public void AddImpulse(Vector3 impulse)
        {
            this.impulse += impulse;
        }

        public override void Spawn()
        {
            battleController = ServiceLocator.Get<IBattleController>();

            ReCalulateCurve();
        }

        public virtual void ReCalulateCurve(){
            
            if (weapon != null)
            {
                // Higher rooms fire faster. For example, RoomID 3 gives a speed of 33.
                speed = 30 + weapon.RoomID;
            }
            else{

                speed = 30;
            }

            Vector3 v0_0;
            float gravity;
            Vector3 K;
            float heightOffset = 5;
            // Parabol shots from rooms below 5 use a peak 30 units above the muzzle instead of 5.
            if (movementType == MovementType.Parabol && weapon != null && weapon.RoomID < 5)
            {
                heightOffset = 30;
            }
          
            // This needs a non-null target, because it reads the target's velocity to lead the
            // shot. If no arc is found, the previous motion state is kept.
            var result = fts.solve_ballistic_arc_lateral(transform.position, speed, targetPosition, target.movementDirection * target.currentSpeed,
                                    transform.position.y + heightOffset, out v0_0, out gravity, out K);

            if (result)
            {
                Initialize(spawnPosition, gravity);
                AddImpulse(v0_0);
            }
        }

        public override void Fly(float deltaTime)
        {
            if (Mathf.Approximately(deltaTime, 0f))
            {
                return;
            }

            // The next position is the current one plus the last displacement, plus a one-time
            // impulse, plus gravity × t².
            float t = deltaTime;
            var a = -gravity * Vector3.up;
            Vector3 p = transform.position;
            Vector3 p_next = p + (p - lastPos) + impulse * t + a * t * t;

            lastPos = p;
            transform.position = p_next;
            // The sprite faces its direction of travel.
            Vector3 direction = p_next - lastPos;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            // The impulse applies to one step only. After that, motion carries through the lastPos
            // difference.
            impulse = Vector3.zero;
        }

        public override void ReachedTarget()
        {
            // Nothing is dealt if the target has died before arrival.
            if (target != null && target.IsAlive)
            {
                // The splash hits everyone within areaDamageRange along x, except the target, with
                // plain damage. Only the target can crit.
                if (areaDamageRange > 0.5f)
                {
                    for (int i = 0; i < battleController.ZombieCollection.Count; i++)
					{
                        if (battleController.ZombieCollection[i].transform.position.x <= target.transform.position.x + areaDamageRange)
						{
							if (battleController.ZombieCollection[i].transform.position.x >= target.transform.position.x - areaDamageRange && battleController.ZombieCollection[i] != target)
							{

                                battleController.ZombieCollection[i].TakeDamage(weapon, damage);
							}
						}
					}

                  
                }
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
