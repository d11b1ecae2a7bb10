/*
 * Wraps one weapon's raw row with the player's cards, level and equipped room, and computes its
 * live damage and attack speed. Those two stats depend on the current room view: its room level
 * and bonuses, the ability equipped there when it is passive, and the player's friend count. They
 * can therefore only be read while a room view is current. Area damage grows linearly with level.
 */
using VellaDor.Database.Google;
using System;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Battle;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Class help to lưu trữ weapon
    /// </summary>
    [Serializable]
    public partial class WeaponData : WeaponAndAbilityElement<WeaponRawData>, IWeaponAndAbility
    {
        public WeaponData(string Name, WeaponRawData WeaponData)
        {
            this.Name = Name;
            this.Data = WeaponData;
            this.roomIdEquip = 0;
        }

        /// <summary>
        /// Leaves Data and Name unset; members that read Data throw until it is assigned.
        /// </summary>
        public WeaponData()
        {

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
                // The image key is the raw row's Name; assignments are ignored.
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
 
        public override WeaponRawData Data { get; set; }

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
    public partial class WeaponData : IWeaponAndAbility
    {
        /// <summary>
        /// Called when a save is loaded; only cards, level and equipped room change.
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
                return true;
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
                return false;
            }
        }

        /// <summary>
        /// Read from the static current room view on every access; nothing is cached.
        /// </summary>
        private IRoomData roomModel
        {
            get { return RoomView.currentRoomView.roomModel; }
        }
        // IWeaponAndAbility implementation
        public double baseDamage
        {
            get
            {
                // Each level above 1 adds a fraction of the base. Example: base 10, Upgradedamage
                // 0.2, level 3 gives 10 + 2 * 10 * 0.2 = 14.
                return Data.Basedamage + (this.Level - 1) * Data.Basedamage * Data.Upgradedamage;
            }
        }

        public double atk
        {
            get
            {
                var damage = Data.Basedamage + (this.Level - 1) * Data.Basedamage * Data.Upgradedamage;
                var bonus = 1f;
                // Only a passive ability can boost damage. Whichever of its labels contains the
                // damage suffix supplies the bonus, and the first label wins if both match. For
                // DamageNAttackSpeed the first bonus goes to damage and the second to speed.
                if (RoomView.currentRoomView.abilityModel != null && RoomView.currentRoomView.abilityModel.isPassiveAbility)
                {
                    if (RoomView.currentRoomView.abilityModel.firstBonusName.Contains(PassiveDisplay.Damage))
                    {
                        bonus = 1f + RoomView.currentRoomView.abilityModel.firstBonus;
                    }
                    else if (RoomView.currentRoomView.abilityModel.secondBonusName.Contains(PassiveDisplay.Damage))
                    {
                        bonus = 1f + RoomView.currentRoomView.abilityModel.secondBonus;
                    }
                }
                // Each friend adds 2% damage; 10 friends give a factor of 1.2.
                var totalFriends = ServiceLocator.Get<IPlayerData> ().Detail.totalFriends;

                // Room info rows are indexed by room ID minus one, so room IDs must start at 1 and
                // follow the row order.
                float wdm = ConfigReader.ReadRoomInfoData()[RoomView.currentRoomView.roomModel.Info.ID - 1].Weapondamagemultiplier;
                // The room multiplier scales with room level as a percentage. Example: damage 14,
                // wdm 5, room level 2 gives 14 + 14 * 5 * 2 / 100 = 15.4, before the room, passive
                // and friend factors.
                return (damage + (damage * wdm * roomModel.Level/100f)) * roomModel.AtkDmgBonus * bonus * (1f + totalFriends * 0.02f);

            }
            set
            {
            }
        }

        public double baseSpeed
        {
            get
            {
                // Unscaled attack speed from the raw row, before room and passive bonuses; level
                // has no effect on it.
                return Data.Attackspeed;
            }
        }

        public double speed
        {
            get
            {
                var bonus = 1f;
                // Works like atk but looks for the attack speed suffix. For
                // AttackSpeedNZombieSpeed the first bonus applies, and for DamageNAttackSpeed the
                // second.
                if (RoomView.currentRoomView.abilityModel != null && RoomView.currentRoomView.abilityModel.isPassiveAbility)
                {
                    if (RoomView.currentRoomView.abilityModel.firstBonusName.Contains(PassiveDisplay.AttackSpeed))
                    {
                        bonus = 1f + RoomView.currentRoomView.abilityModel.firstBonus;
                    }
                    else if (RoomView.currentRoomView.abilityModel.secondBonusName.Contains(PassiveDisplay.AttackSpeed))
                    {
                        bonus = 1f + RoomView.currentRoomView.abilityModel.secondBonus;
                    }

                }
                // Example: attack speed 2, room bonus 1.5 and passive bonus 0.1 give 2 * 1.5 * 1.1
                // = 3.3.
                return Data.Attackspeed * roomModel.AtkSpeedBonus * bonus;
            }
            set
            {
            }
        }

        public double areaDame
        {
            get
            {
                // Adds Upgradeareadamage once per level above 1: base 3, upgrade 0.5, level 5
                // gives 3 + 4 * 0.5 = 5.
                return Data.Baseareadamage + (this.Level - 1) * Data.Upgradeareadamage;
            }
            set
            {
            }
        }

        public float firstBonus { get; set; }

        public float secondBonus { get; set; }

        public string firstBonusName
        {
            // Weapons have no bonus labels, so the null returned here never takes part in another
            // item's label search.
            get { return null; }
        }

        public string secondBonusName
        {
            get { return null; }
        }

        public float ability { get; set; }

        public float activeTime { get; set; }

        public float coolDown { get; set; }

        public string abilityName { get; set; }

        public int unlockAt
        {
            get
            {
                return this.Data.Unlockat;
            }
        }

        public bool isNew { get; set; }
    }
}
