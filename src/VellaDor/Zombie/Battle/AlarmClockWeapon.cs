/*
 * A weapon entity with an empty constructor and Shoot, so it fires through the inherited
 * StartShoot unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.Battle {
	public class AlarmClockWeapon : BaseWeaponEntity {

		public AlarmClockWeapon () {
			
		}

		public override void Shoot (List<BaseZombieEntity> targets) {
		}
	}
}
