/*
 * Wraps one passive ability's raw row with the player's card count, level and equipped room. It
 * turns the bonus type into two bonus labels and two bonus values. Each value grows linearly with
 * level. Each label is a format string whose suffix comes from PassiveDisplay. WeaponData searches
 * the labels for these suffixes to decide which bonus boosts damage or attack speed. Setters on
 * derived values discard their input, and the active-ability members are plain stored values.
 */
using UnityEngine;
using System;
using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Label suffixes shared with WeaponData, which picks a bonus by checking whether a label
    /// contains one of these strings; changing a suffix changes which bonus applies.
    /// </summary>
    public sealed class PassiveDisplay
    {
        public static readonly string Damage = "DMG";
        public static readonly string AttackSpeed = "ATK SPD";
        public static readonly string ZombieHp = "Z HP";
        public static readonly string ZombieSpeed = "Z SPD";
        public static readonly string Prenalty = "Z TRAPS";
    }

    /// <summary>
    /// Class help to read Passive Ability
    /// </summary>
    [Serializable]
    public partial class PassiveAbilityData : WeaponAndAbilityElement<PassiveAbilityRawData>, IWeaponAndAbility
    {
        public PassiveAbilityData(string Name, PassiveAbilityRawData AbilityInfo)
        {
            this.Name = Name;
            this.Data = AbilityInfo;
            // New items start unequipped; 0 is the value the reset methods write for no room.
            this.roomIdEquip = 0;
        }

        // Properties
        public string DisplayName
        {
            get
            {
                return Data.Displayname;
            }
        }

        public override string Name { get; set; }

        public string Description
        {
            get
            {
                return Data.Description;
            }
        }

        public override int Cards { get; set; }

        public override int Level { get; set; }

        public override string image
        {
            get
            {
                // Returns the raw row's Name, not this object's Name, so renaming the item does
                // not change its image.
                return Data.Name;
            }
            set
            {
            }
        }

        public override RarityType rarityType
        {
            get
            {
                return Data.RARITYTYPE;
            }
            set
            {
            }
        }

        public override int roomIdEquip { get; set; }

        public override PassiveAbilityRawData Data { get; set; }

        public JSONObject ToJson()
        {
            JSONObject temp = new JSONObject();
            temp.AddField("Name", Name);
            temp.AddField("Cards", Cards);
            temp.AddField("Level", Level);
            temp.AddField("roomIdEquip", roomIdEquip);
            return temp;
        }

    }

    public partial class PassiveAbilityData : IWeaponAndAbility
    {
        /// <summary>
        /// Called when a save is loaded; only cards, level and equipped room are replaced.
        /// </summary>
        public void SetData(int Cards, int Level, int roomIdEquip)
        {
            this.Cards = Cards;
            this.Level = Level;
            this.roomIdEquip = roomIdEquip;
        }

        // Properties
        public bool isWeapon
        {
            get
            {
                return false;
            }
        }

        public bool isActiveAbility
        {
            get
            {
                return false;
            }
        }

        public bool isPassiveAbility
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Builds the label for bonus slot 1 or 2 as a format string with a {0} placeholder for the
        /// value. Single-bonus types give slot 2 only the placeholder and a percent sign, with no
        /// suffix. PernaltyZombie uses no percent sign. Any type not listed falls to the default,
        /// which labels slot 1 with the zombie speed suffix. Any i other than 1 is treated as slot
        /// 2.
        /// </summary>
        private string PassivenName(int i)
        {
            switch (Data.PASSIVEBONUSTYPE)
            {
                case PassiveBonusType.AttackSpeed:
                    return "{0}% " + (i == 1 ? PassiveDisplay.AttackSpeed : string.Empty);
                case PassiveBonusType.AttackSpeedNZombieSpeed:
                    return "{0}% " + (i == 1 ? PassiveDisplay.AttackSpeed : PassiveDisplay.ZombieSpeed);
                case PassiveBonusType.Damage:
                    return "{0}% " + (i == 1 ? PassiveDisplay.Damage : string.Empty);
                case PassiveBonusType.DamageNAttackSpeed:
                    return "{0}% " + (i == 1 ? PassiveDisplay.Damage : PassiveDisplay.AttackSpeed);
                case PassiveBonusType.DamageNZombieSpeed:
                    return "{0}% " + (i == 1 ? PassiveDisplay.Damage : PassiveDisplay.ZombieSpeed);
                case PassiveBonusType.PernaltyZombie:
                    return "{0} " + (i == 1 ? PassiveDisplay.Prenalty : string.Empty);
                case PassiveBonusType.ZombieHP:
                    return "{0}% " + (i == 1 ? PassiveDisplay.ZombieHp : string.Empty);
                default:
                    return "{0}% " + (i == 1 ? PassiveDisplay.ZombieSpeed : string.Empty);
            }
        }
        // IWeaponAndAbility implementation
        public double atk
        {
            get;
            set;
        }

        public double speed
        {
            get;
            set;
        }

        public double areaDame
        {
            get;
            set;
        }

        public float firstBonus
        {
            get
            {
                // Level 1 gives Firstbonus, and each further level adds Firstupgradebonus. For
                // PernaltyZombie the sum is divided by 100, so 150 becomes 1.5; other types return
                // it as stored. WeaponData uses 1 plus this value as a multiplier, so a damage
                // bonus of 0.1 gives a factor of 1.1.
                var temp = Data.Firstbonus + (Level - 1) * Data.Firstupgradebonus;
                return Data.PASSIVEBONUSTYPE == PassiveBonusType.PernaltyZombie ? temp/100f : temp;
            }
            set
            {
            }
        }

        public float secondBonus
        {
            get
            {
                // Same rule for the second slot. Single-bonus types still compute a value here,
                // but their second label carries no suffix, so WeaponData never matches it.
                var temp = Data.Secondbonus + (Level - 1) * Data.Secondupgradebonus;
                return Data.PASSIVEBONUSTYPE == PassiveBonusType.PernaltyZombie ? temp / 100f : temp;
            }
            set
            {
            }
        }

        public string firstBonusName
        {
            get
            {
                return PassivenName(1);
            }
        }

        public string secondBonusName
        {
            get
            {
                return PassivenName(2);
            }
        }

        /// <summary>
        /// Passive abilities have no timed effect; these members only store what is assigned to
        /// them.
        /// </summary>
        public float ability
        {
            get;
            set;
        }

        public float activeTime
        {
            get;
            set;
        }

        public float coolDown
        {
            get;
            set;
        }

        public string abilityName
        {
            get;
            set;
        }

        public int unlockAt
        {
            get
            {
                // Reads straight from the raw row and does not change with level.
                return this.Data.Unlockat;
            }
        }

        public bool isNew { get; set; }

        public double baseDamage
        {
            get
            {
                return 0;
            }
        }

        public double baseSpeed
        {
            get
            {
                return 0;
            }
        }

    }
}
