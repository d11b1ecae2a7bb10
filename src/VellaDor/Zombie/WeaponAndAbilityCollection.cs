/*
 * Aggregates the weapon, active ability and passive ability collections into one save game
 * element. Items can be found by name and written to JSON or to a FlatBuffers table. Saving writes
 * each item's name, cards, level and equipped room into three vectors. Loading reads them back and
 * applies them by name to items that already exist, so the collections must be filled from raw
 * data before a load. Saved entries with no matching name are skipped, and items absent from the
 * save keep their current state.
 */
using VellaDor.Database.Google;
using VellaDor.Utils;
using System;
using UnityEngine;
using Vellador.SaveGame;
using Vellador.Flatbuffer;
using FlatBuffers;
using System.Linq;

namespace VellaDor.Zombie
{
    [Serializable]
    public class WeaponAndAbilityCollection : SaveGameElement<WeaponNAbilitySaveData>, IWeaponAndAbilityCollection
    {
        /// <summary>
        /// The first instance registers itself and creates the three collections. Any later
        /// instance takes the registered instance's collections, so changes made through either one
        /// are seen by both. Each sub-collection registers itself only when none is registered yet,
        /// so the ones created here become the locator's entries unless others came first.
        /// </summary>
        public WeaponAndAbilityCollection()
        {
            if (!ServiceLocator.IsSet<WeaponAndAbilityCollection>())
            {
                ServiceLocator.Set<WeaponAndAbilityCollection>(this);
                weaponCollection = new WeaponCollection();
                activeAbilityCollection = new ActiveAbilityCollection();
                passiveAbilityCollection = new PassiveAbilityCollection();
            }
            else
            {
                var temp = ServiceLocator.Get<WeaponAndAbilityCollection>();
                weaponCollection = temp.weaponCollection;
                activeAbilityCollection = temp.activeAbilityCollection;
                passiveAbilityCollection = temp.passiveAbilityCollection;
            }
        }

        public WeaponCollection weaponCollection { get; set; }
        public ActiveAbilityCollection activeAbilityCollection { get; set; }
        public PassiveAbilityCollection passiveAbilityCollection { get; set; }

        /// <summary>
        /// Searches weapons, then passive, then active abilities, and returns the first match. A
        /// name present in more than one list resolves to the earlier list. Returns null when
        /// nothing matches.
        /// </summary>
        public IWeaponAndAbility FindByName(string name)
        {
            IWeaponAndAbility element = weaponCollection.data.Find(e => e.Name == name);
            if (element == null)
            {
                element = passiveAbilityCollection.data.Find(e => e.Name == name);
                if (element == null)
                {
                    element = activeAbilityCollection.data.Find(e => e.Name == name);
                }
            }
            return element;
        }

        /// <summary>
        /// Unequips the named item by setting its room to 0; unknown names do nothing.
        /// </summary>
        public void ResetByName(string name)
        {
            var element = FindByName(name);
            if (element != null)
            {
                element.roomIdEquip = 0;
            }
        }

        /// <summary>
        /// Unequips every item in all three collections, whatever room each was in.
        /// </summary>
        public void ResetAll()
        {
            foreach (var i in weaponCollection.data)
            {
                i.roomIdEquip = 0;
            }

            foreach (var i in activeAbilityCollection.data)
            {
                i.roomIdEquip = 0;
            }

            foreach (var i in passiveAbilityCollection.data)
            {
                i.roomIdEquip = 0;
            }
        }
        /// <summary>
        /// Nests each collection's JSON array under a fixed key.
        /// </summary>
        public JSONObject ToJson()
        {
            JSONObject temp = new JSONObject();
            temp.AddField("WeaponCollection", weaponCollection.ToJson());
            temp.AddField("ActiveAbilityCollection", activeAbilityCollection.ToJson());
            temp.AddField("PassiveAbilityCollection", passiveAbilityCollection.ToJson());
            return temp;
        }
        // Implement from ISaveGame
        public override Offset<WeaponNAbilitySaveData> ToFlatBuffersOffset(FlatBufferBuilder fbb)
        {
            // A FlatBuffers table cannot be started while another object is being built. That is
            // why each name string is created before StartWeaponOrAbilityInfo, and why every item
            // table is ended before the vectors that point to them are built.
            var listWeapon = weaponCollection.data;
            var listAbilityActive = activeAbilityCollection.data;
            var listAbilityPassive = passiveAbilityCollection.data;

            int countWeapon = listWeapon.Count;
            int countAbilityActive = listAbilityActive.Count;
            int countAbilityPassive = listAbilityPassive.Count;

            // Offsets keep list order, so each saved vector follows the order of its collection;
            // an empty collection gives an empty vector.
            Offset<WeaponOrAbilityInfo>[] weaponList = new Offset<WeaponOrAbilityInfo>[countWeapon];
            for (int i = 0; i < countWeapon; ++i)
            {
                var name = fbb.CreateString(listWeapon[i].Name);
                WeaponOrAbilityInfo.StartWeaponOrAbilityInfo(fbb);
                WeaponOrAbilityInfo.AddName(fbb, name);
                WeaponOrAbilityInfo.AddCards(fbb, listWeapon[i].Cards);
                WeaponOrAbilityInfo.AddLevel(fbb, listWeapon[i].Level);
                WeaponOrAbilityInfo.AddRoomIdEquip(fbb, listWeapon[i].roomIdEquip);
                weaponList[i] = WeaponOrAbilityInfo.EndWeaponOrAbilityInfo(fbb);
            }

            Offset<WeaponOrAbilityInfo>[] abilityActiveList = new Offset<WeaponOrAbilityInfo>[countAbilityActive];
            for (int i = 0; i < countAbilityActive; ++i)
            {
                var name = fbb.CreateString(listAbilityActive[i].Name);
                WeaponOrAbilityInfo.StartWeaponOrAbilityInfo(fbb);
                WeaponOrAbilityInfo.AddName(fbb, name);
                WeaponOrAbilityInfo.AddCards(fbb, listAbilityActive[i].Cards);
                WeaponOrAbilityInfo.AddLevel(fbb, listAbilityActive[i].Level);
                WeaponOrAbilityInfo.AddRoomIdEquip(fbb, listAbilityActive[i].roomIdEquip);
                abilityActiveList[i] = WeaponOrAbilityInfo.EndWeaponOrAbilityInfo(fbb);
            }

            Offset<WeaponOrAbilityInfo>[] abilityPassiveList = new Offset<WeaponOrAbilityInfo>[countAbilityPassive];
            for (int i = 0; i < countAbilityPassive; ++i)
            {
                var name = fbb.CreateString(listAbilityPassive[i].Name);
                WeaponOrAbilityInfo.StartWeaponOrAbilityInfo(fbb);
                WeaponOrAbilityInfo.AddName(fbb, name);
                WeaponOrAbilityInfo.AddCards(fbb, listAbilityPassive[i].Cards);
                WeaponOrAbilityInfo.AddLevel(fbb, listAbilityPassive[i].Level);
                WeaponOrAbilityInfo.AddRoomIdEquip(fbb, listAbilityPassive[i].roomIdEquip);
                abilityPassiveList[i] = WeaponOrAbilityInfo.EndWeaponOrAbilityInfo(fbb);
            }

            // The vectors are built only after every item table is finished, and the root is built
            // last because it refers to all three vectors.
            VectorOffset weaponVec = WeaponNAbilitySaveData.CreateWeaponVector(fbb, weaponList);
            VectorOffset activeAbilityVec = WeaponNAbilitySaveData.CreateActiveAbilityVector(fbb, abilityActiveList);
            VectorOffset passiveAbilityVec = WeaponNAbilitySaveData.CreatePassiveAbilityVector(fbb, abilityPassiveList);

            // Returns the root offset; this method does not finish the buffer.
            return WeaponNAbilitySaveData.CreateWeaponNAbilitySaveData(fbb, weaponVec, activeAbilityVec, passiveAbilityVec);
        }

        public override WeaponNAbilitySaveData ToFlatBuffersData(ByteBuffer bb)
        {
            // Only reads the root table from the buffer; no state is applied to the collections
            // here.
            return WeaponNAbilitySaveData.GetRootAsWeaponNAbilitySaveData(bb);
        }

        public override void LoadFromFlatBuffersData(WeaponNAbilitySaveData data)
        {
            // These locals alias the live collections, so SetData below writes straight into the
            // items the game uses.
            var weaponList = weaponCollection;
            var abilityActiveList = activeAbilityCollection;
            var abilityPassiveList = passiveAbilityCollection;
            int countWeapon = data.WeaponLength;
            int countAbilityActive = data.ActiveAbilityLength;
            int countAbilityPassive = data.PassiveAbilityLength;
            for (int i = 0; i < countWeapon; ++i)
            {
                var elementInfo = data.GetWeapon(i);
                // Matches by Name alone through List.Find, which returns the first match. A saved
                // entry with no match is dropped, and the item keeps its raw data either way.
                var elementNeedToSet = weaponList.data.Find(e => e.Name == elementInfo.Name);
                if (elementNeedToSet != null)
                {
                    // Restores only cards, level and equipped room.
                    elementNeedToSet.SetData(elementInfo.Cards, elementInfo.Level, elementInfo.RoomIdEquip);
                }
            }

            for (int i = 0; i < countAbilityActive; ++i)
            {
                var elementInfo = data.GetActiveAbility(i);
                // Same name matching for active abilities, searched only in their own list.
                var elementNeedToSet = abilityActiveList.data.Find(e => e.Name == elementInfo.Name);
                if (elementNeedToSet != null)
                {
                    elementNeedToSet.SetData(elementInfo.Cards, elementInfo.Level, elementInfo.RoomIdEquip);
                }
            }

            for (int i = 0; i < countAbilityPassive; ++i)
            {
                var elementInfo = data.GetPassiveAbility(i);
                // Same for passive abilities. A weapon and an ability sharing a name are still
                // restored separately, because each vector is matched only against its own list.
                var elementNeedToSet = abilityPassiveList.data.Find(e => e.Name == elementInfo.Name);
                if (elementNeedToSet != null)
                {
                    elementNeedToSet.SetData(elementInfo.Cards, elementInfo.Level, elementInfo.RoomIdEquip);
                }
            }
        }
    }

}
