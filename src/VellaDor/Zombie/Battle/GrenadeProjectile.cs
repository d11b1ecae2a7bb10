using System.Collections.Generic;
using VellaDor.Utilities;
using UnityEngine;
using VellaDor.Utils;
using AssemblyCSharp;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// A grenade either arcs straight to a target or, for low targets, bounces through four points
    /// along the ground.
    /// </summary>
    public class GrenadeProjectile : BaseProjectile
    {
        public GameObject explosionObj;

        public int wavePointIndex;
        public bool isStopped;
        public List<Vector3> wavePoint = new List<Vector3>();
        public Vector3 lastPos;
        public Vector3 impulse;
        public float gravity;

        Transform FortressGroundGate;

        IBattleController battleController;

        public void SetUpWavePoint(Vector3 targetPos)
        {
            if (FortressGroundGate == null)
            {
                FortressGroundGate = GameObject.FindGameObjectWithTag(BattleObjectTagName.FortressGroundGrate).transform;
            }

            wavePoint.Clear();
            float distt = 0;
			// Targets below y = -30 are handled as ground level. The grenade then bounces along y
			// = -36 from the gate.
			if (targetPos.y < -30)
			{

                // Targets within 10 units past the gate start bouncing 10 units out from it, and
                // farther targets start 15 units out. For example, gate x = 0 and target x = 25
                // give points at 15, 27, 37 and 45.
                if (targetPos.x - 10 < FortressGroundGate.position.x)
                {
                    distt = 10;
                }
                else
                {
                    distt = 15;
                }

				wavePoint.Add(new Vector3(FortressGroundGate.position.x + distt, -36, 0));
				wavePoint.Add(new Vector3(FortressGroundGate.position.x + distt + 12, -36, 0));
				wavePoint.Add(new Vector3(FortressGroundGate.position.x + distt + 22, -36, 0));
                wavePoint.Add(new Vector3(FortressGroundGate.position.x + distt + 30, -36, 0));

			}
            else{
                
                wavePoint.Add(targetPos);
            }

            // The final point is the aim point, so the ground path always ends 30 units past its
            // first bounce.
            targetPosition = wavePoint[wavePoint.Count - 1];
            Debugger.Log("Wave Point count : " + wavePoint.Count);
        }

        public void AddImpulse(Vector3 impulse)
        {
            this.impulse += impulse;
        }

        /// <summary>
        /// This adds an impulse on top of any left over, and it keeps the old gravity if no arc is
        /// found.
        /// </summary>
        public void NextMovePoint(float speed, Vector3 targetPosition, float hight = 2)
        {
            Debugger.Log("New Piont : " + wavePointIndex);
            Vector3 v0_0;
            float gravity;

            var result = fts.solve_ballistic_arc_lateral(transform.position, speed, targetPosition, hight,
                                    out v0_0,  out gravity);
            if (result)
            {
                lastPos = transform.position;
                this.gravity = gravity;
                AddImpulse(v0_0);
            }
        }

        public override void Fly(float deltaTime)
        {
            if (Mathf.Approximately(deltaTime, 0f) || isStopped)
            {
                return;
            }

            float t = deltaTime;
            var a = -gravity * Vector3.up;
            Vector3 p = transform.position;
            Vector3 p_next = p + (p - lastPos) + impulse * t + a * t * t;

            lastPos = p;

            // Positions below -37 are pushed back up. For example, y = -38 becomes -36.
            if (p_next.y < -37f)
            {
                p_next += Vector3.up * (-p_next.y - 36);
            }

            transform.position = p_next;
            Vector3 direction = p_next - lastPos;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            impulse = Vector3.zero;


            // While rolling along the ground, each time x comes within 1 unit of the next point, a
            // new, smaller hop is launched toward it.
            if (wavePoint.Count > 1 && wavePointIndex < wavePoint.Count)
            {
                if (transform.position.y < -36)
                {
                    if (Mathf.Abs(transform.position.x - wavePoint[wavePointIndex].x) < 1)
                    {
                        Debugger.Log("WavePoint index : " + wavePointIndex);
                        // Later hops go slightly faster and use a lower peak. For example, index 1
                        // gives speed 21 and height -31.5.
                        NextMovePoint(20  + wavePointIndex, wavePoint[wavePointIndex], -30 - wavePointIndex * 1.5f);
                        wavePointIndex++;
                    }
                }
            }
        }

        public override void Spawn()
        {
            if (battleController == null)
            {
                battleController = ServiceLocator.Get<IBattleController>();
            }

            isStopped = false;
            wavePointIndex = 0;
            SetUpWavePoint(targetPosition);

            if (wavePoint.Count == 1)
            {
                NextMovePoint(15, targetPosition, transform.position.y + 6);
            }
            else
            {
                NextMovePoint(10, wavePoint[0], transform.position.y + 6);
            }


            // Index 0 was used by the first throw, so tracking continues from the first bounce.
            wavePointIndex = 1;
        }

        public override void CustomOnFlying()
        {

            if (target != null)
            {
                if(wavePoint.Count > 1){
                    
                    // On the ground path, the grenade stops on contact with a living target or on
                    // reaching the ground.
                    if ((target.IsAlive && CollisionTools.Is2DIntersectBetweenRectangleAndCircle(transform.position, col, target.transform.position, target.col)) || transform.position.y < -35.6f)
                    {
                        stateMachine.ChangeState<ReachedTargetState>();
                        isStopped = true;
                    }

                }else{
                    
                    // A direct throw ends only at ground level within 1 unit of its aim point.
                    if (transform.position.y < -36)
	                {
	                    if (Mathf.Abs(transform.position.x - wavePoint[wavePoint.Count - 1].x) < 1)
	                    {
	                        stateMachine.ChangeState<ReachedTargetState>();
	                        isStopped = true;
	                    }
	                }
                }

            }
            else
            {
                if (transform.position.y < -36)
                {
                    if (Mathf.Abs(transform.position.x - wavePoint[wavePoint.Count - 1].x) < 1)
                    {
                        stateMachine.ChangeState<ReachedTargetState>();
                        isStopped = true;
                    }
                }
            }

        }

        public override void ReachedTarget(){
            if (target != null &&  target.IsAlive)
            {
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
