using System.Collections;
using System.Collections.Generic;
using VellaDor.Utilities;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// A screen-wide bomb. It arcs to a fixed ground point, then damages every living zombie after
    /// a delay.
    /// </summary>
    public class YoloBombProjectile : CurveProjectile
    {
        public BaseProjectile mainProjectilePrefab;
        IBattleController battleController;

        Vector3 direction;

        public void Initialize(Vector3 pos, float gravity)
        {
            // This hides the base methods with the same behaviour, because they are not virtual.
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
            // The fixed landing point ignores any target, so no target is needed.
            targetPosition = new Vector3(0f, -36f, 0f);
            battleController = ServiceLocator.Get<IBattleController>();
            Vector3 v0_0;
            float gravity;
            // The peak is fixed at y = 30 and the speed at 30.
            var result = fts.solve_ballistic_arc_lateral(transform.position, 30, targetPosition, 30,
                                    out v0_0, out gravity);
            if (result)
            {
                Initialize(spawnPosition, gravity);
                AddImpulse(v0_0);
            }
            // This resolves to the empty method below, not CurveProjectile's version, which would
            // need a target.
            ReCalulateCurve();
        }

        public virtual void ReCalulateCurve()
        {
        }

        public override void Fly(float deltaTime)
        {
            if (Mathf.Approximately(deltaTime, 0f))
            {
                return;
            }

            float t = deltaTime;
            var a = -gravity * Vector3.up;
            Vector3 p = transform.position;
            Vector3 p_next = p + (p - lastPos) + impulse * t + a * t * t;

            lastPos = p;
            transform.position = p_next;

            impulse = Vector3.zero;
        }

        public override void ReachedTarget()
        {
            // The damage runs on the battle's coroutine runner. That lets it outlive this pooled
            // object after it is recycled.
            ServiceLocator.Get<IBattleRoutineRunner>().StartCoroutine(DealDamage());

            // The explosion effect spawns at the battle root's origin, not at the bomb's position.
            ObjectPool.Spawn(explosionPrefab, battleRoot, Vector3.zero);
             
        }

        IEnumerator DealDamage()
        {
            
            ServiceLocator.Get<BattleSignalManager>().cameraShakingSignal.Dispatch((int)BattleConstant.CameraShakingType.LILTE);

            // The two-second wait uses time-scale-independent time, so the strong shake and damage
            // follow the light shake regardless of battle speed.
            yield return ServiceLocator.Get<IBattleRoutineRunner>().TimeScaleIndependentWaitForSeconds(2);

            ServiceLocator.Get<ISoundEngine>().PlaySFX("SFX_yolo_bomb_impact", false);
            ServiceLocator.Get<BattleSignalManager>().cameraShakingSignal.Dispatch((int)BattleConstant.CameraShakingType.STRONG);

            // Only zombies alive when the wait ends are hit. The collection is read at that
            // moment.
            for (int i = 0; i < battleController.ZombieCollection.Count; i++)
            {
                var zombie = battleController.ZombieCollection[i];
                if (zombie.IsAlive)
                {
                    // There is no critical roll. Every zombie takes the same base damage.
                    zombie.TakeDamage(weapon, damage);
                }
            }
        }
    }
}
