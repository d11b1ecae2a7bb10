/*
 * Base targeting logic that turns a weapon's readiness into a shot: StartFireEvent asks the
 * subclass's FindTarget for targets, with no pivot, and passes them to its NextShoot. The helpers
 * below read the zombie list and fortress gate of the battleController that a subclass supplies,
 * and they measure distance along x only.
 */
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utilities;
using VellaDor.StateKit;


namespace VellaDor.Zombie.Battle {
	public abstract class BaseWeaponAI {
		public abstract void NextShoot(BaseWeaponEntity weapon, List<BaseZombieEntity> targets);

		public delegate void Fire(BaseWeaponEntity weapon);
		public event BaseWeaponAI.Fire OnFire;
		public void StartFireEvent(BaseWeaponEntity weapon)
		{
			BaseWeaponAI_OnFire(weapon);
		}
		 void BaseWeaponAI_OnFire(BaseWeaponEntity weapon)
		{
			NextShoot(weapon,FindTarget(weapon, null));
		}

		public abstract IBattleController battleController {
			get;
			set;
		}

		public abstract List<BaseZombieEntity> FindTarget (BaseWeaponEntity weapon, BaseZombieEntity pivot);
		/// <summary>
		/// Forecasts whether the zombie's current attackers can finish it before it reaches the
		/// gate, counting only whole shots, floor(time ÷ reload), per attacker. Example: 10 units
		/// at speed 2 leaves 5 s, and one attacker with damage 3 and reload 2 fits 2 shots for 6,
		/// so a zombie with 6 HP or less counts as finished. Null entries in Attackers are skipped.
		/// </summary>
		protected virtual bool ZombieCanBeKilledByCurrentAttackers (BaseZombieEntity zombie) {
			float distance = Mathf.Abs (zombie.transform.position.x - battleController.FortressGroundGate.position.x);
			float remainTime = distance / zombie.currentSpeed;
			double sumDamage= 0d;
			if (zombie.Attackers != null) {
				for (int i = 0; i < zombie.Attackers.Count; i++) {
					
					if(zombie.Attackers[i]!=null)
						sumDamage += zombie.Attackers[i].Properties.Damage * Mathf.FloorToInt(remainTime / zombie.Attackers[i].Properties.ReloadTime);

				}
			}

			return sumDamage >= zombie.currentHP;
		}

		/// <summary>
		/// Collects live zombies within AttackRange on either side of the weapon along x, in
		/// ZombieCollection order; the result is empty when there are none.
		/// </summary>
		protected virtual List<BaseZombieEntity> FindAllEnemyInAttackRange (BaseWeaponEntity weapon) {
			List<BaseZombieEntity> targets = new List<BaseZombieEntity> ();
			if (battleController.ZombieCollection.Count > 0) {
				for (int i = 0; i < battleController.ZombieCollection.Count; i++) {
					if(battleController.ZombieCollection[i].IsAlive)
					{
						if (Mathf.Abs (battleController.ZombieCollection[i].transform.position.x - weapon.transform.position.x) <= weapon.Properties.AttackRange) {
							targets.Add (battleController.ZombieCollection [i]);
						}
					}
				}
			}
			return targets;
		}

		/// <summary>
		/// Scans every zombie, live or not, and keeps the one with the smallest
		/// DistanceXYWithoutSQRT value; on ties the earlier one in the list wins because only a
		/// strictly smaller value replaces it. Returns null only for an empty collection.
		/// </summary>
		protected virtual BaseZombieEntity FindTheNearestEnemy (BaseWeaponEntity weapon) {
			if (battleController.ZombieCollection.Count > 0) {
				BaseZombieEntity target = null;
				float distance = 0;
				target = battleController.ZombieCollection [0];
				distance = MathLib.DistanceXYWithoutSQRT (weapon.transform.position, target.transform.position);
				for (int i = 0; i < battleController.ZombieCollection.Count; i++) {
					float dist = MathLib.DistanceXYWithoutSQRT (weapon.transform.position, battleController.ZombieCollection [i].transform.position);
					if (distance > dist) {
						distance = dist;
						target = battleController.ZombieCollection [i];
					}
				}
				return target;
			}
			return null;
		}
	}
}
