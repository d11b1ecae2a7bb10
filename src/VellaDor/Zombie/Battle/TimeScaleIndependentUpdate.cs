using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Runs OnUpdate every frame with the battle's own time: real (unscaled) seconds times the
	/// battle speed, so Time.timeScale does not touch the fight and a stopped battle stands still.
	/// </summary>
	public class TimeScaleIndependentUpdate : MonoBehaviour {
		public static float BattleDeltaTime {
			get {
				return Time.unscaledDeltaTime * ServiceLocator.Get<IBattleTimeController> ().BattleSpeed;
			}
		}

		void Update () {
			OnUpdate (BattleDeltaTime);
		}

		public virtual void OnUpdate (float deltaTime) {
		}
	}
}
