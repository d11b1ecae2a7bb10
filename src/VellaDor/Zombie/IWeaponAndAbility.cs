/*
 * One contract covers weapons, active abilities and passive abilities, told apart by three
 * read-only flags; it carries name, card count, level, rarity, equip room, attack stats, two named
 * bonuses, ability timing and unlock level, and writes itself out through ToJson as a JSONObject.
 */
using VellaDor.Database.Google;

namespace VellaDor.Zombie {
	public interface IWeaponAndAbility {
		string DisplayName{get; }
		string Name {get; set; }
		string Description { get; }
		int Cards { get; set; }
		int Level { get; set; }
		string image { get; set; }
		int roomIdEquip { get; set; }
		RarityType rarityType { get; set; }
		bool isWeapon { get; }
		bool isActiveAbility { get; }
		bool isPassiveAbility { get; }
		double atk { get; set; }
		double speed { get; set; }
		double areaDame { get; set; }
		float firstBonus { get; set; }
		float secondBonus { get; set; }
		string firstBonusName { get; }
		string secondBonusName { get; }
		float ability { get; set; }
		float activeTime { get; set; }
		float coolDown { get; set; }
		string abilityName { get; set; }
		int unlockAt { get; }
		bool isNew { get; set; }
		double baseDamage { get; }
		double baseSpeed { get; }

		JSONObject ToJson();
	}
}
