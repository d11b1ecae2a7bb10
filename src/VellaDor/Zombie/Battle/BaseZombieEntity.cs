using System.Collections.Generic;
using UnityEngine;
using VellaDor.Database.Google;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// A zombie of the battle: it walks its path to the fortress at the battle's speed and takes
	/// the weapons' hits. Killed, it counts for the battle with its gas; at the end of its path it
	/// takes one point of the battle's health. Either way it is no longer alive.
	/// </summary>
	public class BaseZombieEntity : TimeScaleIndependentUpdate {
		public float currentSpeed;
		public double currentHP;
		public double gasReward;
		public Vector3 movementDirection;
		public ICollider col;
		/// <summary>
		/// The weapons whose last shot went at this zombie.
		/// </summary>
		public List<BaseWeaponEntity> Attackers;

		private Vector3[] path;
		private int nextPoint;

		public bool IsAlive { get; private set; }

		/// <summary>
		/// Puts the zombie at the start of the path. The wave's upgrade factor scales its HP and
		/// gas, and a boss has BattleConstant.BOSS_FACTOR times both and is that much bigger.
		/// </summary>
		public void Setup (ZombieRawData rawData, bool isBoss, float upgradeFactor, Vector3[] path) {
			float factor = upgradeFactor * (isBoss ? BattleConstant.BOSS_FACTOR : 1f);
			float size = rawData.Size * (isBoss ? BattleConstant.BOSS_FACTOR : 1f);
			currentHP = rawData.HP * factor;
			gasReward = rawData.Gasreward * factor;
			currentSpeed = rawData.Speed;
			col = new RectangleCollider (2f * size, 4f * size, new Vector2 (0f, size));
			Attackers = new List<BaseWeaponEntity> ();
			this.path = path;
			nextPoint = 1;
			transform.position = path[0];
			movementDirection = (path[1] - path[0]).normalized;
			IsAlive = true;
		}

		public void AddAttacker (BaseWeaponEntity weapon) {
			if (!Attackers.Contains (weapon)) {
				Attackers.Add (weapon);
			}
		}

		public void RemoveAttacker (BaseWeaponEntity weapon) {
			Attackers.Remove (weapon);
		}

		/// <summary>
		/// The damage also counts for the weapon's TotalDamage; a zombie no longer alive takes none.
		/// </summary>
		public void TakeDamage (BaseWeaponEntity weapon, double damage, bool isCritical = false) {
			if (!IsAlive) {
				return;
			}
			currentHP -= damage;
			if (weapon != null) {
				weapon.TotalDamage += damage;
			}
			if (currentHP <= 0) {
				IsAlive = false;
				IBattleController battleController = ServiceLocator.Get<IBattleController> ();
				battleController.TotalKilledZombie++;
				battleController.BattleGasReward += gasReward;
			}
		}

		/// <summary>
		/// Moves the zombie back the way it came.
		/// </summary>
		public void PushBack (float distance) {
			transform.position -= movementDirection * distance;
		}

		public override void OnUpdate (float deltaTime) {
			base.OnUpdate (deltaTime);
			if (!IsAlive) {
				return;
			}
			Vector3 step = path[nextPoint] - transform.position;
			if (step.magnitude > currentSpeed * deltaTime) {
				movementDirection = step.normalized;
				transform.position += movementDirection * currentSpeed * deltaTime;
			} else if (++nextPoint < path.Length) {
				transform.position = path[nextPoint - 1];
			} else {
				transform.position = path[path.Length - 1];
				IsAlive = false;
				ServiceLocator.Get<IBattleController> ().BattleHealth--;
			}
		}
	}
}
