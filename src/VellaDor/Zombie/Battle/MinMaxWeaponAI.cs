/*
 * Weapon AI that avoids overkill: each shot goes to the first live zombie in range that its
 * current attackers cannot finish before it reaches the gate. When every zombie in range is
 * already covered, the shot goes to the nearest zombie instead. Registering itself after
 * construction is what lets weapons reach it when they become able to shoot.
 */
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utilities;
using VellaDor.StateKit;
using VellaDor.Utils;


namespace VellaDor.Zombie.Battle {
	public class MinMaxWeaponAI : BaseWeaponAI {
		public MinMaxWeaponAI () {
			
		}

		/// <summary>
		/// Fires at once through the weapon with whatever FindTarget returned, null or empty
		/// included.
		/// </summary>
		public override void NextShoot (BaseWeaponEntity weapon, List<BaseZombieEntity> targets) {
			
			weapon.StartShoot (targets);
		}

		[Inject]
		public override IBattleController battleController {
			get;
			set;
		}

		/// <summary>
		/// Makes this instance the BaseWeaponAI that weapons look up when IsAbleToShoot turns true.
		/// </summary>
		[PostConstruct]
		public void PostInit () {
			ServiceLocator.Set<BaseWeaponAI> (this);
		}

		/// <summary>
		/// Returns null when the weapon fires without targets, an empty list when nothing is in
		/// range, and otherwise one zombie. The fallback searches the whole collection, so it can
		/// pick a zombie outside AttackRange.
		/// </summary>
		public override List<BaseZombieEntity> FindTarget (BaseWeaponEntity weapon, BaseZombieEntity pivot) {
			List<BaseZombieEntity> targets = new List<BaseZombieEntity> ();
			List<BaseZombieEntity> allEnemyInAttackRange;
			if (weapon.Properties.IsNeededToFindTarget ) {
				allEnemyInAttackRange = FindAllEnemyInAttackRange (weapon);
				for (int i = 0; i < allEnemyInAttackRange.Count; i++) {
					if (allEnemyInAttackRange [i].IsAlive) {
						if (allEnemyInAttackRange [i].Attackers == null || !ZombieCanBeKilledByCurrentAttackers (allEnemyInAttackRange [i])) {
							targets.Add (allEnemyInAttackRange[i]);
							return targets;
						}
					}
				}
			}else {
				return null;
			}

			if(allEnemyInAttackRange.Count >0)
			{
				targets.Add (FindTheNearestEnemy (weapon));

				return targets;
			}
	
			return targets;
		}
	}
}
