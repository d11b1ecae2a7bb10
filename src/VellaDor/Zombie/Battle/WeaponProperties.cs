using VellaDor.Database.Google;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// A weapon's battle figures at its level in its room. AttackSpeed is seconds per attack, so
	/// ReloadTime is the same figure; ranges are along x.
	/// </summary>
	public class WeaponProperties {
		public double Damage;
		public float AttackSpeed;
		public float AttackRange;
		public float CriticalRate;
		public float AreaDamageRange;
		public bool IsNeededToFindTarget { get; set; }

		public float ReloadTime {
			get { return AttackSpeed; }
		}

		/// <summary>
		/// Damage grows with the weapon level and, by weaponDamageMultiplier percent a level, with
		/// the room level, as the inventory shows it. Example: base 10, upgrade 0.1, level 5 gives
		/// 14; multiplier 5 at room level 2 gives 15.4, before the battle's DamageBonus.
		/// </summary>
		public WeaponProperties (WeaponRawData rawData, int level, IBattleGlobalProperties globalProperties, int roomLevel, float weaponDamageMultiplier, int roomId) {
			double damage = rawData.Basedamage + (level - 1) * rawData.Basedamage * rawData.Upgradedamage;
			Damage = (damage + damage * weaponDamageMultiplier * roomLevel / 100f) * globalProperties.additionalData.DamageBonus;
			AttackSpeed = rawData.Attackspeed;
			AttackRange = rawData.Baseattackrange;
			CriticalRate = rawData.Criticalrate;
			AreaDamageRange = (float)(rawData.Baseareadamage + (level - 1) * rawData.Upgradeareadamage);
		}
	}
}
