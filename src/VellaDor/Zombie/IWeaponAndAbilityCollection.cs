/*
 * Holds separate weapon, active and passive ability collections, finds any entry by name as
 * IWeaponAndAbility, and resets one or all.
 */
namespace VellaDor.Zombie {
    public interface IWeaponAndAbilityCollection {
        WeaponCollection weaponCollection { get; set; }
        ActiveAbilityCollection activeAbilityCollection { get; set; }
        PassiveAbilityCollection passiveAbilityCollection { get; set; }

        IWeaponAndAbility FindByName(string name);

        void ResetByName(string name);

        void ResetAll();
    }
}
