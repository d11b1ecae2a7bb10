/*
 * A weapon entity with an empty Shoot, firing through the inherited StartShoot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.Battle {
	public class NormalWeapon : BaseWeaponEntity {
		public NormalWeapon () {
			
		}

		public override void Shoot (List<BaseZombieEntity> targets) {
		}
	}
}
