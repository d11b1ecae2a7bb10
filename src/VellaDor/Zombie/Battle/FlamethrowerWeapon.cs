/*
 * A weapon that, once Initial has run, spawns its projectile from a resource path chosen by its
 * room instead of from the projectTile prefab. In every other respect StartShoot aims at the first
 * target and records attackers as the base class does.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.Battle {
	public class FlamethrowerWeapon : BaseWeaponEntity {
		string projectileName = string.Empty;

		public FlamethrowerWeapon () {

		}

		public override void Initial() {
			base.Initial(); 
			// Read only once here, so SetupData must run first: room 3 gives
			// FlameThrower/FlameThrower_Room_3_Projectile, while the default RoomID of 1 gives the
			// Room_1 path.
			projectileName = "FlameThrower/FlameThrower_Room_"+RoomID+"_Projectile";
		}

		public  override void StartShoot (List<BaseZombieEntity> targets) {
			if (Properties.IsNeededToFindTarget) {

				if (targets != null && targets.Count > 0) {
					LastFireProjectile = ProjectileFactory.CreateProjectTile (projectileName, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
					BaseZombieEntity hitZombie = targets [0];
					hitZombie.AddAttacker (this);
					if (LastHitZombie != null) {
						LastHitZombie.RemoveAttacker (this);
					}
					LastFireProjectile.InitialToFly (hitZombie, 0.5f, 30.0f, this);
					LastHitZombie = hitZombie;
				}
			} else {
				LastFireProjectile = ProjectileFactory.CreateProjectTile (projectileName, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
				LastFireProjectile.InitialToFly (null, 0.5f, 30.0f, this);
			}

		}

		public override void Shoot (List<BaseZombieEntity> targets) {
		}
	}
}
