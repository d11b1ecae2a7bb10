/*
 * Loads battle configuration assets from Resources and turns them into the lookup shapes the
 * battle code uses. Most readers load on their first call and keep the result in a static field,
 * so later calls return the same object, and a change made by one caller is seen by every later
 * caller. ReadWaveConfig instead reloads the wave asset on every call and parses each wave's text
 * codes into WaveConfig, SubWaveConfig and SubWaveElement objects. WaveConfig.QuantityOfZombie
 * then tallies those elements by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VellaDor.Utilities;

using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Battle {
	public static class ConfigReader {
		private static VellaDor.Database.Google.ActiveAbility _readActiveAbilityData; 
		private static VellaDor.Database.Google.PassiveAbility _readPassiveAbilityData; 
		private static VellaDor.Database.Google.Weapon			_readWeaponAbilityData;
		private static Dictionary<BattleBonusRewardType,float>	_readBattleBonusGiftDropRate;
		private static Dictionary<RarityType,List<Int32>> 		_readCardLevelData;
		private static List<RoomAchievementsRawData> 			_readRoomAchievementsData;
		private static List<AllRoomAchievementsRawData> 		_readAllRoomAchievementsData;
		private static List<RoomInfoRawData> 					_readRoomInfoData;
		private static ChestData _readChestData;
		 private static VellaDor.Database.Google.BattleWave _battleWave;
		private static int _TotalWave;

		private static VellaDor.Database.Google.Zombie _readZombieData = null;
		/// <summary>
		/// A null field means not loaded yet, so if the asset is missing and the load gives null,
		/// the next call looks it up again; the active ability, passive ability and weapon readers
		/// below cache the same way.
		/// </summary>
		public static VellaDor.Database.Google.Zombie ReadZombieData () {
			if (_readZombieData != null)
				return _readZombieData;
			_readZombieData = Resources.Load<VellaDor.Database.Google.Zombie>(BattlePrefabName.ZOMBIE_CONFIG_DATA);
			return _readZombieData;
		}

		public static VellaDor.Database.Google.ActiveAbility ReadActiveAbilityData() {
			if (_readActiveAbilityData != null) return _readActiveAbilityData;
			_readActiveAbilityData = Resources.Load<ActiveAbility>(BattlePrefabName.ACTIVE_ABILITY_CONFIG_DATA);
			return _readActiveAbilityData;
		}

		public static VellaDor.Database.Google.PassiveAbility ReadPassiveAbilityData() {
			if (_readPassiveAbilityData != null) return _readPassiveAbilityData;
			_readPassiveAbilityData = Resources.Load<PassiveAbility>(BattlePrefabName.PASSIVE_ABILITY_CONFIG_DATA);
			return _readPassiveAbilityData;

		}

		public static Weapon ReadWeaponAbilityData() {
			if (_readWeaponAbilityData != null) return _readWeaponAbilityData;
			_readWeaponAbilityData = Resources.Load<Weapon>(BattlePrefabName.WEAPON_CONFIG_DATA);
			return _readWeaponAbilityData;

		}

		/// <summary>
		/// Maps each reward type to its Rate. Dictionary.Add throws if two rows share a type, and
		/// in that case nothing is cached.
		/// </summary>
		public static Dictionary<BattleBonusRewardType,float> ReadBattleBonusGiftDropRate() {
			if (_readBattleBonusGiftDropRate != null) return _readBattleBonusGiftDropRate;
			Dictionary<BattleBonusRewardType,float> readDropRate = new Dictionary<BattleBonusRewardType, float>();
			BattleBonusGifts bonusGiftsConfig = Resources.Load<BattleBonusGifts>(BattlePrefabName.BATTLE_BONUS_GIFT_DATA);
			foreach (var itemDroprate in bonusGiftsConfig.dataArray) {
				readDropRate.Add(itemDroprate.BATTLEBONUSREWARDTYPE,itemDroprate.Rate);
			}
			_readBattleBonusGiftDropRate = readDropRate;
			return _readBattleBonusGiftDropRate;

		}

		/// <summary>
		/// Builds one list per rarity with one value per asset row, in row order, then appends 0 to
		/// each list, so 3 rows give 4 entries per rarity with 0 last. Only these three rarities
		/// have keys.
		/// </summary>
		public static Dictionary<RarityType,List<Int32>> ReadCardLevelData() {
			if (_readCardLevelData != null) return _readCardLevelData; 
			Dictionary<RarityType,List<Int32>> readData = new Dictionary<RarityType,List<Int32>>(); 

			readData.Add(RarityType.COMMON, new List<Int32>());
			readData.Add(RarityType.RARE, new List<Int32>());
			readData.Add(RarityType.LEGENDARY, new List<Int32>());

			CardLevelData cardLevelData = Resources.Load<CardLevelData>(BattlePrefabName.CARD_LEVEL_CONFIG_DATA);
			foreach (var itemData in cardLevelData.dataArray) {
				readData[RarityType.COMMON].Add( itemData.Commoncard );
				readData[RarityType.RARE].Add( 	itemData.Rarecard );
				readData[RarityType.LEGENDARY].Add( 	itemData.Legendarycard );
			}
			readData[RarityType.COMMON].Add(0);
			readData[RarityType.RARE].Add(0);
			readData[RarityType.LEGENDARY].Add(0);

			_readCardLevelData = readData; 
			return _readCardLevelData; 

		}

		/// <summary>
		/// Returns the cached list itself, so adding or removing entries changes what later callers
		/// get; the two room readers below share this.
		/// </summary>
		public static List<RoomAchievementsRawData> ReadRoomAchievementsData() {
			if (_readRoomAchievementsData != null) return _readRoomAchievementsData;

			List<RoomAchievementsRawData> readData = new List<RoomAchievementsRawData>(); 

			RoomAchievements RoomAchievementsData = Resources.Load<RoomAchievements>(BattlePrefabName.ROOM_ACHIEVEMENTS_DATA);
			readData = RoomAchievementsData.dataArray.ToList();

			_readRoomAchievementsData = readData;
			return _readRoomAchievementsData;
		}


		public static List<AllRoomAchievementsRawData> ReadAllRoomAchievementsData() {
			if (_readAllRoomAchievementsData != null) return _readAllRoomAchievementsData;

			List<AllRoomAchievementsRawData> readData = new List<AllRoomAchievementsRawData>(); 

			AllRoomAchievements RoomAchievementsData = Resources.Load<AllRoomAchievements>(BattlePrefabName.All_ROOM_ACHIEVEMENTS_DATA);
			readData = RoomAchievementsData.dataArray.ToList();

			_readAllRoomAchievementsData = readData;
			return _readAllRoomAchievementsData;
		}




		public static List<RoomInfoRawData> ReadRoomInfoData() {
			if (_readRoomInfoData != null) return _readRoomInfoData;

			List<RoomInfoRawData> readData = new List<RoomInfoRawData>(); 

			VellaDor.Database.Google.RoomInfo RoomInfoData = Resources.Load<VellaDor.Database.Google.RoomInfo>(BattlePrefabName.ROOM_INFO);
			readData = RoomInfoData.dataArray.ToList();

			_readRoomInfoData = readData;
			return _readRoomInfoData;
		}

		/// <summary>
		/// Loads the chest asset once, then on each call copies its rows into a new list and
		/// returns the first row whose CHESTTYPE matches, or null when none does.
		/// </summary>
		public static ChestDataRawData ReadChestData(ChestType chestType)
		{
			if (_readChestData != null)
				return _readChestData.dataArray.ToList().Find(e => e.CHESTTYPE == chestType);

			_readChestData = Resources.Load<ChestData>(BattlePrefabName.CHEST_CONFIG_DATA);
			return _readChestData.dataArray.ToList().Find(e => e.CHESTTYPE == chestType);

		}

		/// <summary>
		/// Caches the number of wave rows, with 0 also meaning not loaded, so an asset with no rows
		/// is loaded again on every call.
		/// </summary>
		public static Int32 TotalWave() {
			if (_TotalWave != 0 ) return _TotalWave; 

			BattleWave BattleWaveConfig = Resources.Load<BattleWave>(BattlePrefabName.WAVE_CONFIG_DATA);
			_TotalWave = BattleWaveConfig.dataArray.Length;
			return _TotalWave; 
		}

		/// <summary>
		/// Builds a new WaveConfig for one wave row on every call; an index at or past the row
		/// count logs an error and returns null. Subwaves are read through Tools.GetPropValue under
		/// the names Subwave1 to Subwave3 in turn, and reading stops at the first one whose first
		/// entry is null or shorter than two characters, so an empty Subwave2 also hides Subwave3.
		/// </summary>
		public static WaveConfig ReadWaveConfig(Int32 waveIndex) {
			WaveConfig rawWaveData;
			Debugger.Log("Wave index : " + waveIndex); 

			BattleWave BattleWaveConfig = Resources.Load<BattleWave>(BattlePrefabName.WAVE_CONFIG_DATA);
			rawWaveData = new WaveConfig();

			//if index wave is not exist
			if (waveIndex >= BattleWaveConfig.dataArray.Length) {
				Debugger.LogError ("Invalid wave index ");
				return null; 
			}

			BattleWaveRawData rawWave = BattleWaveConfig.dataArray[waveIndex];

			rawWaveData.TotalZombie = 0; 
			rawWaveData.UpgradeFactor = rawWave.Upgradefactor; 
			rawWaveData.SubWaveCollection = new List<SubWaveConfig>();
			rawWaveData.chestType = rawWave.CHESTTYPE;
			for (int k = 1; k <= 3; k++) {
				Debugger.Log("SubWave Data : " + k); 

				String[] subwaveConfigString = (String[]) Tools.GetPropValue(rawWave, "Subwave" + k);

				SubWaveConfig subWave = new SubWaveConfig();
				subWave.SubWaveElementCollection = new List<SubWaveElement>();
				subWave.TotalZombieType = 0; 

				//Read from data row.
				if (subwaveConfigString.Length > 0 && subwaveConfigString[0] != null && subwaveConfigString[0].Length > 1)
				{
					// Each entry is a code letter followed by a count; entries shorter than two
					// characters are skipped, and a count that int.Parse cannot read throws.
					for (var i = 0; i < subwaveConfigString.Length; i++) {
						if (subwaveConfigString [i] != null && subwaveConfigString [i].Length > 1) {

							//First character is the zombie code: uppercase is a boss zombie, lowercase is a normal zombie.
							int _numEachEnemyType = int.Parse(subwaveConfigString [i].Remove(0, 1));
							// TotalZombie grows with every entry of every subwave read, so it ends
							// as the wave's total zombie count.
							subWave.TotalZombieType += _numEachEnemyType;
							rawWaveData.TotalZombie += _numEachEnemyType;
							for (int j = 0; j < _numEachEnemyType; j++) {
								SubWaveElement item = new SubWaveElement();
								// Letters are taken as offsets from 'A': "C3" gives 2, below 32,
								// so three boss elements with code 2; "c3" gives 34, not a boss,
								// and 34 − 32 = 2, so three normal elements with the same code.
								int _upperToLower = subwaveConfigString [i] [0] - 'A';
								item.IsBoss = _upperToLower < 32;
								item.ZombieName = (ZombieCodeName) ((_upperToLower < 32) ? _upperToLower : _upperToLower - 32);
								subWave.SubWaveElementCollection.Add(item);
							}
						}
					}
					// TotalSubWave counts only the subwaves added here, which always come
					// first-to-last without gaps.
					rawWaveData.SubWaveCollection.Add(subWave);
					rawWaveData.TotalSubWave++; 
				} else break;
			}
			return rawWaveData;
		}

	}

	[System.Serializable]
	public class WaveConfiguration {
		public Int32 TotalZombie; 										/* Total zombie spawn in current wave */
		public Int32 TotalWave; 										/* Total wave in the constructor*/
		public List<WaveConfig> WaveCollection; 							/* All waveConfig in this constructor */
	}

	/// <summary>
	/// Filled by ConfigReader.ReadWaveConfig, which sets every field here except totalHP and the
	/// tallies built by QuantityOfZombie.
	/// </summary>
	[System.Serializable]
	public class WaveConfig {
		public double totalHP;
		public Int32 TotalZombie;
		public Int32 TotalSubWave; 										/* How many SubWave it have */
		public float UpgradeFactor; 									
		public List<SubWaveConfig> SubWaveCollection; 					/* all SubWaveConfig in this waveconfig */
		private Dictionary<SubWaveElement,Int32> quantityOfZombie; 		/* contains a type and quantity of each kind of zombie it contains */
		public List<SubWaveElement> zombieTypeList; 		

		public ChestType chestType; 
		/**
		 * 	Calculate the quantity of each kind of zombie over all SubWaves
		 */
		public Dictionary<SubWaveElement, Int32 > QuantityOfZombie() {
			// Computed only on the first call and then kept, so later changes to SubWaveCollection
			// are not reflected; zombieTypeList is filled in the same pass.
			if ( quantityOfZombie == null) 
			{
				quantityOfZombie = new Dictionary<SubWaveElement,Int32>(); 
				zombieTypeList = new List<SubWaveElement>();
				for (int _indexSubWave = 0; _indexSubWave < SubWaveCollection.Count; _indexSubWave++) {

					// Loop in subWaveElements. 
					for (int _indexElement = 0; _indexElement < SubWaveCollection[_indexSubWave].SubWaveElementCollection.Count; _indexElement++) {

						// Add new Type + Quantity to the quantify Dictionary 
						var _element = zombieTypeList.Find(e => e.ZombieName == SubWaveCollection[_indexSubWave].SubWaveElementCollection[_indexElement].ZombieName 
						                                   && e.IsBoss == SubWaveCollection[_indexSubWave].SubWaveElementCollection[_indexElement].IsBoss);
						// Kinds are matched by name and boss flag through zombieTypeList, and the
						// first element of each kind becomes the dictionary key, since
						// SubWaveElement defines no equality of its own. Example: elements a, a, A
						// give two keys with counts 2 and 1.
						if (_element !=null)
						{
							quantityOfZombie[_element]++;
						}
						else
						{
							zombieTypeList.Add(SubWaveCollection[_indexSubWave].SubWaveElementCollection[_indexElement]);
							quantityOfZombie.Add(SubWaveCollection[_indexSubWave].SubWaveElementCollection[_indexElement], 1);
						}

					}
				}
			}
			return quantityOfZombie; 
		}
	}

	[System.Serializable]
	public class SubWaveConfig {
		/// <summary>
		/// ReadWaveConfig stores the sum of the entry counts here, so entries a2 and B3 give 5.
		/// </summary>
		public Int32 TotalZombieType;
		public List<SubWaveElement> SubWaveElementCollection; 			/* contains all of information in a row*/
	}

	[System.Serializable]
	public class SubWaveElement {
		/// <summary>
		/// The code letter's offset from 'A', less 32 for lowercase letters.
		/// </summary>
		public ZombieCodeName ZombieName;
		public bool IsBoss;  
	}

}
