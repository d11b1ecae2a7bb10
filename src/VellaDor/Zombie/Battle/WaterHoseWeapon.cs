/*
 * A weapon that, once Initial has run, spawns its projectile from a resource path chosen by its
 * room instead of from the projectTile prefab. StartShoot otherwise aims at the first target and
 * records attackers as the base class does, except that it gives up when the targeted spawn yields
 * no projectile.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.Battle {
	public class WaterHoseWeapon : BaseWeaponEntity {
		string projectileName = string.Empty;
		public WaterHoseWeapon () {
		}

		public override void Initial() {
			base.Initial();
			// Read only once here, so SetupData must run first: room 2 gives
			// WaterHose/WaterHose_Room_2_Projectile.
			projectileName = "WaterHose/WaterHose_Room_" + RoomID +"_Projectile";
		
		}

		public override void StartShoot (List<BaseZombieEntity> targets) {
			if (Properties.IsNeededToFindTarget) {

				if (targets != null && targets.Count > 0) {
					LastFireProjectile = ProjectileFactory.CreateProjectTile (projectileName, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
					// A null projectile ends the shot before any attacker is added, leaving
					// LastHitZombie unchanged.
					if(LastFireProjectile == null)
					{
						return;
					}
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
