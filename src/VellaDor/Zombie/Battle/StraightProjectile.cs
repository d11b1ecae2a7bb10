using AssemblyCSharp;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Uses a flatter arc that is twice as fast. The lower of the two solutions is taken with a
    /// fixed gravity of 9.8.
    /// </summary>
    public class StraightProjectile : CurveProjectile
    {
        Vector3 direction;

   
        public override void ReCalulateCurve()
        {
            Vector3[] results = new Vector3[2];
            var targetSpeed = target.currentSpeed;
 
            if (weapon != null)
            {
                // The base speed is 40 plus the room, scaled ×2.5 in the solver. For example,
                // RoomID 4 gives 110.
                speed = 40 + weapon.RoomID;
            }
            else
            {

                speed = 40;
            }

            int numberResults;

            numberResults = fts.solve_ballistic_arc(transform.position, speed * 2.5f, targetPosition, target.movementDirection * targetSpeed, 9.8f,
                                                   out results[0], out results[1]);

            // This is cleared before the solve, so a failed solve leaves no impulse. Motion then
            // follows only the carried velocity.
            impulse = Vector3.zero;

            if (numberResults > 0)
            {
                Initialize(spawnPosition, 9.8f);
                AddImpulse(results[0]);
            }

        }


    }

}
