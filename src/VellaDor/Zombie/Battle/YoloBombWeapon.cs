/*
 * A weapon that fires whenever it is asked and ignores the targets list. It spawns the projectTile
 * prefab at the fire offset, aims it at a fixed point and plays its fire sound. It never records
 * itself as an attacker of any zombie.
 */
using System.Collections.Generic;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Battle {
	public class YoloBombWeapon : BaseWeaponEntity {
		

		public YoloBombWeapon () {
			
		}

		public  override void StartShoot (List<BaseZombieEntity> targets) {
			LastFireProjectile = ProjectileFactory.CreateProjectTile (projectTile, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
			// InitialToFly gets a null target, so this fixed point is the only aim the projectile
			// is given.
			LastFireProjectile.targetPosition = new Vector3(0,-36,0);
			LastFireProjectile.InitialToFly (null, 0.5f, 30.0f, this);
			Debugger.Log("YoloBomb Start");
			ServiceLocator.Get<ISoundEngine>().PlaySFX("SFX_yolo_bomb_fire",false,1.0f);
		}

		public override void Shoot (List<BaseZombieEntity> targets) {
		}
	}
}
