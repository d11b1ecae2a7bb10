using VellaDor.Utils;
using SWS;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Moves a helicopter along a spline at a base speed scaled by the current battle speed.
    /// </summary>
    public class HelicopterSkillObj : MonoBehaviour
    {
        public splineMove path;
        private bool isMoving;
        private float currentBattleSpeed = 1f;
		private float movementSpeed = 11f;
        public Transform firedTrans;
        public IBattleTimeController timeController;

        public void Pause()
        {
            path.Pause(1);
        }

        public void StartMove()
        {
			// The time controller is fetched here, so Update must not run its speed check before
			// StartMove.
			timeController = ServiceLocator.Get<IBattleTimeController>();

			// The base speed is set before StartMove so the path starts with it. ChangeSpeed then
			// applies the battle multiplier.
			path.speed = movementSpeed;

			isMoving = true;
			path.StartMove();

            // For example, a battle speed of 2 gives the path a speed of 11 × 2 = 22.
            ChangeSpeed();
        }

        public void Stop()
        {
            isMoving = false;
        }

        public void Update()
        {
			// The speed is reapplied only when the battle speed differs from the last value
			// applied.
			if (isMoving && path != null && currentBattleSpeed != timeController.BattleSpeed)
            {
                ChangeSpeed();
            }
        }

        private void ChangeSpeed(){

			path.ChangeSpeed(movementSpeed * timeController.BattleSpeed);
			currentBattleSpeed = timeController.BattleSpeed;
        }
    }
}
