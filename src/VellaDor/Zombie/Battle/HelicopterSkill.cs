using System.Collections;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Sends the helicopter over the field: for the ability's active time it shoots every zombie,
	/// once a battle second, for the ability's strength.
	/// </summary>
	public class HelicopterSkill : ISkill {
		private IWeaponAndAbility ability;

		public HelicopterSkill (IWeaponAndAbility ability) {
			this.ability = ability;
		}

		public void ActiveSkill () {
			ServiceLocator.Get<IBattleRoutineRunner> ().StartCoroutine (Fly ());
		}

		private IEnumerator Fly () {
			IBattleController battleController = ServiceLocator.Get<IBattleController> ();
			HelicopterSkillObj helicopter = ObjectPool.Spawn (BattlePrefabName.HELICOPTER_SKILL, battleController.battleRoot).GetComponent<HelicopterSkillObj> ();
			helicopter.StartMove ();
			float untilShot = 0;
			for (float time = 0; time < ability.activeTime; time += TimeScaleIndependentUpdate.BattleDeltaTime) {
				untilShot -= TimeScaleIndependentUpdate.BattleDeltaTime;
				if (untilShot <= 0) {
					untilShot = 1f;
					foreach (BaseZombieEntity zombie in battleController.ZombieCollection) {
						zombie.TakeDamage (null, ability.ability);
					}
				}
				yield return null;
			}
			helicopter.Stop ();
			helicopter.gameObject.Recycle (battleController.PoolBin);
		}
	}
}
