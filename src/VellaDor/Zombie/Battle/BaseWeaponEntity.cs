/*
 * Holds one weapon's stats, aiming state and state machine, and launches its projectiles.
 * SetupData builds Properties from the raw row, the room level and the room bonuses; Initial then
 * builds the state machine, which OnUpdate advances on each tick. When a state sets IsAbleToShoot
 * to true, the registered BaseWeaponAI picks targets and calls back into StartShoot, which spawns
 * a projectile and records this weapon as an attacker of the zombie it aims at. SetupData has to
 * run before StartShoot, DPS or targeting, since all of them read Properties.
 */
using System.Collections.Generic;
using VellaDor.Database.Google;
using VellaDor.StateKit;
using VellaDor.Utils;
using VellaDor.Utilities;
using UnityEngine;


namespace VellaDor.Zombie.Battle {
	public abstract class BaseWeaponEntity : TimeScaleIndependentUpdate {
		private double _dps = 0;
		public Database.Google.WeaponRawData rawData;
		public SKStateMachine<BaseWeaponEntity> stateMachine;
		public IBattleGlobalProperties		battleGlobalProperties;

		private bool _isAbleToShoot;
		[HideInInspector]
		public BaseZombieEntity LastHitZombie;
		public GameObject projectTile;
		[HideInInspector]
		public Transform battleRoot;
		/// <summary>
		/// Stays 1 until SetupData copies the room's ID; subclasses build projectile paths from it.
		/// </summary>
		public int RoomID = 1;

		/// <summary>
		/// Set per prefab and copied into Properties by SetupData; false makes StartShoot fire with
		/// no target and makes the AI's FindTarget return null.
		/// </summary>
		[SerializeField]
		bool IsNeededToFindTarget = true;

	

		/// <summary>
		/// Firing is triggered only by a change from false to true, and only while a BaseWeaponAI
		/// is registered, so two true assignments in a row fire once; something must set the flag
		/// back to false before the next shot.
		/// </summary>
		public bool IsAbleToShoot {
			get {
				return _isAbleToShoot;
			}
			set {
				if (_isAbleToShoot != value) {
					_isAbleToShoot = value;
					if (_isAbleToShoot) {
						if (ServiceLocator.IsSet<BaseWeaponAI>()) {
							ServiceLocator.Get<BaseWeaponAI>().StartFireEvent(this);
						}
					}
				}
			}
		}

		public WeaponProperties Properties { get; set; }
		public List<BaseZombieEntity> Targets { get; set; }
		public BaseProjectile LastFireProjectile { get; set; }
		public double TotalDamage { get; set; }
		/// <summary>
		/// Resets TotalDamage, then rebuilds Properties and applies room bonuses only when rawData
		/// is non-null. roomData is read only inside that branch, and a null rawData leaves the
		/// previous Properties and RoomID in place.
		/// </summary>
		public virtual void SetupData (WeaponRawData rawData, IRoomData roomData, int level = 1) {
			TotalDamage = 0;
			if (battleGlobalProperties == null) {
				battleGlobalProperties = VellaDor.Utils.ServiceLocator.Get<IBattleGlobalProperties>();
			}
			if(rawData !=null) {
				this.rawData = rawData;
				Properties = new WeaponProperties (rawData, level, battleGlobalProperties, roomData.Level, roomData.Info.WeaponDamageMultiplier ,roomData.Info.ID );

				ApplyRoomBonus (roomData);

				Properties.IsNeededToFindTarget = IsNeededToFindTarget;

				RoomID = roomData.Info.ID;

			}
		}
		/// <summary>
		/// Damage divided by AttackSpeed, which holds seconds per attack: damage 20 at 0.5 s gives
		/// 40. Recomputed on every read.
		/// </summary>
		public double DPS {
			get {
				_dps = Properties.Damage / Properties.AttackSpeed;
				return _dps;
			}
		}
		/// <summary>
		/// The room's damage and fire-rate bonuses, and the passive ability equipped in the room,
		/// raise the weapon as the inventory shows it: the first bonus slot naming a stat counts.
		/// A faster fire rate means fewer seconds per attack.
		/// </summary>
		private void ApplyRoomBonus (IRoomData roomData) {
			float damageBonus = 1f;
			float speedBonus = 1f;
			IWeaponAndAbility ability = ServiceLocator.Get<WeaponAndAbilityCollection> ().FindByName (roomData.AbilityName);
			if (ability != null && ability.isPassiveAbility) {
				if (ability.firstBonusName.Contains (PassiveDisplay.Damage)) {
					damageBonus += ability.firstBonus;
				} else if (ability.secondBonusName.Contains (PassiveDisplay.Damage)) {
					damageBonus += ability.secondBonus;
				}
				if (ability.firstBonusName.Contains (PassiveDisplay.AttackSpeed)) {
					speedBonus += ability.firstBonus;
				} else if (ability.secondBonusName.Contains (PassiveDisplay.AttackSpeed)) {
					speedBonus += ability.secondBonus;
				}
			}
			// Example: a room AtkDmgBonus of 1.2 and a passive damage bonus of 0.1 multiply damage
			// by 1.2 × 1.1 = 1.32; a room speed bonus of 1.5 with no passive turns 2 s per attack
			// into about 1.33 s.
			Properties.Damage *= roomData.AtkDmgBonus * damageBonus;
			Properties.AttackSpeed /= (float)roomData.AtkSpeedBonus * speedBonus;
		}
		public virtual void Initial () {
			SetupFSM ();
		}

		/// <summary>
		/// Looks up the object tagged BattleRoot only when no battle root was assigned; projectiles
		/// are spawned under it. The machine starts in WeaponIdleState and also holds the fire,
		/// end-game and reload states that the states switch between.
		/// </summary>
		public virtual void SetupFSM () {
			if (battleRoot == null) {
				battleRoot = GameObject.FindGameObjectWithTag ("BattleRoot").transform;
			}
			stateMachine = new SKStateMachine<BaseWeaponEntity> (this, new WeaponIdleState ());
			stateMachine.AddState (new WeaponFireState ());
			stateMachine.AddState (new WeaponEndGameState ());
			stateMachine.AddState (new WeaponReloadState ());
		}

		public abstract void Shoot (List<BaseZombieEntity> targets);
		/// <summary>
		/// With targeting on, a null or empty list does nothing and only targets[0] is shot at; the
		/// attacker lists updated here feed the AI's forecast of which zombies are already
		/// finished. With targeting off, the projectile flies with no zombie.
		/// </summary>
		public virtual void StartShoot (List<BaseZombieEntity> targets) {
			if (Properties.IsNeededToFindTarget ) {

				if (targets != null && targets.Count > 0) {
					LastFireProjectile = ProjectileFactory.CreateProjectTile (projectTile, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
					BaseZombieEntity hitZombie = targets [0];
					hitZombie.AddAttacker (this);
					if (LastHitZombie != null) {
						LastHitZombie.RemoveAttacker (this);
					}
					LastFireProjectile.InitialToFly (hitZombie, 0.5f, 30.0f, this);
					LastHitZombie = hitZombie;
				}
			} else {
				LastFireProjectile = ProjectileFactory.CreateProjectTile (projectTile, battleRoot, transform.position + BattleConstant.FIRE_POSITION_OFFSET);
				LastFireProjectile.InitialToFly (null, 0.5f, 30.0f, this);
			}

		}
		/// <summary>
		/// Editor aid: a red line to the right of the weapon, as long as AttackRange.
		/// </summary>
		public void OnDrawGizmos () {
			Gizmos.color = Color.red;
			if (Properties != null) {
				Gizmos.DrawLine (transform.position, transform.position + Vector3.right * Properties.AttackRange);
			}
		}

		/// <summary>
		/// Does nothing beyond the base update until SetupFSM has created the state machine.
		/// </summary>
		public override void OnUpdate (float deltaTime) {
			base.OnUpdate (deltaTime);
			if (stateMachine != null) {
				stateMachine.Update (deltaTime);
			}
		}
	}
}
