/*
 * Wraps one active ability's raw table row with the player's per-item state: card count, level and
 * equipped room. Display text, image, rarity, cooldown and unlock level come straight from the raw
 * row. Ability strength and active time grow linearly with level. Setters on these derived values
 * discard their input. ToJson writes only the name and the mutable player state.
 */
using UnityEngine;
using System;
using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Class Help to read Active Ability
    /// </summary>
    [Serializable]
    public partial class ActiveAbilityData : WeaponAndAbilityElement<ActiveAbilityRawData>, IWeaponAndAbility
    {
        public ActiveAbilityData(string Name, ActiveAbilityRawData AbilityInfo)
        {
            this.Name = Name;
            this.Data = AbilityInfo;
            // New items start unequipped; 0 is also the value ResetByName and ResetAll write to
            // mean no room.
            this.roomIdEquip = 0;
        }

        /// <summary>
        /// Restores saved player state onto an item already built from raw data; the raw row is
        /// left as it is.
        /// </summary>
        public void SetData(int Cards, int Level, int roomIdEquip)
        {
            this.Cards = Cards;
            this.Level = Level;
            this.roomIdEquip = roomIdEquip;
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

        /// <summary>
        /// The image key is the raw row's Name, not this object's Name; assignments are ignored.
        /// </summary>
        public override string image
        {
            get
            {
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

        public override ActiveAbilityRawData Data { get; set; }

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

    // Extensions of class
    public partial class ActiveAbilityData : IWeaponAndAbility
    {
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
                return true;
            }
        }

        public bool isPassiveAbility
        {
            get
            {
                return false;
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

        public float firstBonus { get; set; }

        public float secondBonus { get; set; }

        public string firstBonusName
        {
            // Active abilities have no bonus labels; WeaponData reads the labels only when the
            // equipped item reports isPassiveAbility.
            get { return null; }
        }

        public string secondBonusName
        {
            get { return null; }
        }

        public float ability
        {
            get
            {
                // Level 1 yields the base value, and each further level adds Upgradeability.
                // Example: base 10, upgrade 2, level 3 gives 10 + 2 * 2 = 14.
                return Data.Baseability + (this.Level - 1) * Data.Upgradeability;
            }
            set
            {
            }
        }

        public float activeTime
        {
            get
            {
                // Same linear rule as ability: base 5, upgrade 1, level 4 gives 5 + 3 * 1 = 8.
                return Data.Activetime + (this.Level - 1) * Data.Upradeactivetime;
            }
            set
            {
            }
        }

        public float coolDown
        {
            get
            {
                return Data.Cooldown;
            }
            set
            {
            }
        }

        public string abilityName
        {
            get
            {
                // The trailing colon is part of the returned text, so callers get a label ready to
                // be followed by a value.
                return Data.Abilityname + ":";
            }
            set
            {
            }
        }

        public int unlockAt
        {
            get
            {
                // Reads straight from the raw row, so it does not change with level.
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
