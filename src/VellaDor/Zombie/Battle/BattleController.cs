using System.Collections;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Fights the player's next battle: the weapons of the built rooms against the wave read from
	/// the wave table at the number of battles won. Its sub-waves come one after the other, each
	/// when the field is clear; the battle is won when the last is cleared and lost when
	/// FORTRESS_HEALTH zombies have reached the fortress. Either way the game goes back to the
	/// battle lobby, and a win counts for the next battle's wave.
	/// </summary>
	public class BattleController : IBattleController {
		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IGlobalGameState gameState { get; set; }

		[Inject]
		public RoomViewModelCollection rooms { get; set; }

		[Inject]
		public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

		[Inject]
		public IBattleRoutineRunner routineRunner { get; set; }

		[Inject]
		public IBattleTimeController timeController { get; set; }

		[Inject]
		public IBattleGlobalProperties globalProperties { get; set; }

		[Inject]
		public IZombieWaveController waveController { get; set; }

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		public Transform PoolBin { get; set; }
		public Transform battleRoot { get; set; }
		public Transform FortressGroundGate { get; set; }
		public Transform FortressRivivalGate { get; set; }
		public WaveConfig WaveData { get; set; }
		public List<BaseZombieEntity> ZombieCollection { get; set; }
		public List<BaseWeaponEntity> WeaponCollection { get; set; }
		public double BattleGasReward { get; set; }
		public int BattleHealth { get; set; }
		/// <summary>
		/// Whole seconds of battle time since the zombies started coming.
		/// </summary>
		public int BattleTime { get; set; }
		public int TotalKilledZombie { get; set; }
		public int TotalZombieGenerated { get; set; }
		public int CurrentWaveNumber { get; set; }

		/// <summary>
		/// The skills of the active abilities equipped in the built rooms, in room order.
		/// </summary>
		public List<ISkill> SkillCollection { get; set; }

		private Coroutine fight;

		[PostConstruct]
		public void PostConstruct () {
			ServiceLocator.Set<IBattleController> (this);
		}

		/// <summary>
		/// Finds the battle scene, takes away what a previous battle left on it, reads the wave and
		/// enters the battle state.
		/// </summary>
		public void GeneralInitial () {
			battleRoot = GameObject.FindGameObjectWithTag ("BattleRoot").transform;
			FortressGroundGate = GameObject.FindGameObjectWithTag (BattleObjectTagName.FortressGroundGrate).transform;
			if (PoolBin == null) {
				PoolBin = new GameObject ("PoolBin").transform;
				PoolBin.SetParent (battleRoot);
			}
			if (WeaponCollection != null) {
				WeaponCollection.ForEach (e => e.gameObject.Recycle (PoolBin));
				ZombieCollection.ForEach (e => e.gameObject.Recycle (PoolBin));
			}
			WeaponCollection = new List<BaseWeaponEntity> ();
			ZombieCollection = new List<BaseZombieEntity> ();
			SkillCollection = new List<ISkill> ();
			BattleGasReward = 0;
			BattleHealth = BattleConstant.FORTRESS_HEALTH;
			BattleTime = 0;
			TotalKilledZombie = 0;
			TotalZombieGenerated = 0;
			CurrentWaveNumber = playerData.Detail.totalOfWinningBattle;
			WaveData = ConfigReader.ReadWaveConfig (CurrentWaveNumber);
			// Each friend adds 2% to every weapon's damage, as the inventory shows it.
			globalProperties.additionalData.DamageBonus = 1f + playerData.Detail.totalFriends * 0.02f;
			timeController.BattleSpeed = 1f;
			gameState.currentState = GameState.Battle;
			dispatcher.Dispatch (GameEvent.ChangeGameState, gameState.currentState);
		}

		/// <summary>
		/// Each built room with a weapon equipped gets it on the fortress, at the room's height.
		/// </summary>
		public void InitialWeapon () {
			foreach (RoomViewModel room in rooms) {
				IRoomData roomData = room.model;
				WeaponData weaponData = weaponAndAbilityCollection.weaponCollection.data.Find (e => e.Name == roomData.WeaponName);
				if (!roomData.IsUnlocked || weaponData == null) {
					continue;
				}
				Vector3 position = FortressGroundGate.position + BattleConstant.WEAPON_POSITION_OFFSET + Vector3.up * BattleConstant.ROOM_HEIGHT * (roomData.Info.ID - 1);
				BaseWeaponEntity weapon = ObjectPool.Spawn (BattlePrefabName.WEAPON_FOLDER + weaponData.Name, battleRoot, position).GetComponent<BaseWeaponEntity> ();
				weapon.SetupData (weaponData.Data, roomData, weaponData.Level);
				weapon.Initial ();
				WeaponCollection.Add (weapon);
			}
		}

		/// <summary>
		/// Sums the HP of the wave's zombies into WaveData.totalHP.
		/// </summary>
		public void InitialZombie () {
			WaveData.totalHP = 0;
			foreach (KeyValuePair<SubWaveElement, int> entry in WaveData.QuantityOfZombie ()) {
				float factor = WaveData.UpgradeFactor * (entry.Key.IsBoss ? BattleConstant.BOSS_FACTOR : 1f);
				WaveData.totalHP += ZombieData (entry.Key.ZombieName).HP * factor * entry.Value;
			}
		}

		/// <summary>
		/// Each built room with an active ability equipped gets its skill: Push blows the zombies
		/// back, the others send the helicopter.
		/// </summary>
		public void InitialSkill () {
			foreach (RoomViewModel room in rooms) {
				ActiveAbilityData ability = weaponAndAbilityCollection.activeAbilityCollection.data.Find (e => e.Name == room.model.AbilityName);
				if (!room.model.IsUnlocked || ability == null) {
					continue;
				}
				SkillCollection.Add (ability.Data.Abilityname == "Push" ? (ISkill)new PushSkill (ability) : new HelicopterSkill (ability));
			}
		}

		public void AutoGenerateZombie () {
			fight = routineRunner.StartCoroutine (Fight ());
		}

		public void StopAutoGenerateZombie () {
			routineRunner.StopCoroutine (fight);
		}

		/// <summary>
		/// Damage numbers are drawn by the battle's HUD.
		/// </summary>
		public void PrepairDamageText () {
		}

		private IEnumerator Fight () {
			var waiting = new Queue<SubWaveElement> ();
			int subWave = 0;
			float time = 0;
			float untilNextZombie = 0;
			waveController.BattleBegin ();
			while (true) {
				float deltaTime = TimeScaleIndependentUpdate.BattleDeltaTime;
				time += deltaTime;
				BattleTime = (int)time;
				foreach (BaseZombieEntity zombie in ZombieCollection.FindAll (e => !e.IsAlive)) {
					ZombieCollection.Remove (zombie);
					zombie.gameObject.Recycle (PoolBin);
				}
				if (BattleHealth <= 0) {
					EndBattle (false);
					yield break;
				}
				untilNextZombie -= deltaTime;
				if (waiting.Count > 0 && untilNextZombie <= 0) {
					SpawnZombie (waiting.Dequeue ());
					untilNextZombie = BattleConstant.ZOMBIE_SPAWN_INTERVAL;
				} else if (waiting.Count == 0 && ZombieCollection.Count == 0) {
					if (subWave == WaveData.SubWaveCollection.Count) {
						waveController.FinishedAllWave ();
						EndBattle (true);
						yield break;
					}
					WaveData.SubWaveCollection[subWave++].SubWaveElementCollection.ForEach (waiting.Enqueue);
					waveController.NextWave ();
				}
				yield return null;
			}
		}

		private ZombieRawData ZombieData (ZombieCodeName name) {
			return System.Array.Find (ConfigReader.ReadZombieData ().dataArray, e => e.Codename == name.ToString ());
		}

		private void SpawnZombie (SubWaveElement element) {
			Vector3[] path = ServiceLocator.Get<BattleWavePointManager> ().GetRandomPath ().GetPathPoints ();
			ZombieRawData data = ZombieData (element.ZombieName);
			BaseZombieEntity zombie = ObjectPool.Spawn (BattlePrefabName.ZOMBIE_FOLDER + data.Codename, battleRoot, path[0]).GetComponent<BaseZombieEntity> ();
			zombie.Setup (data, element.IsBoss, WaveData.UpgradeFactor, path);
			ZombieCollection.Add (zombie);
			TotalZombieGenerated++;
		}

		/// <summary>
		/// The field stands still: no more zombies come, the weapons stop and the battle's time
		/// stops, until the next battle's GeneralInitial.
		/// </summary>
		private void EndBattle (bool isWin) {
			StopAutoGenerateZombie ();
			routineRunner.StopAll ();
			timeController.BattleSpeed = 0f;
			WeaponCollection.ForEach (e => e.stateMachine.ChangeState<WeaponEndGameState> ());
			if (isWin) {
				playerData.Detail.totalOfWinningBattle++;
			} else {
				playerData.Detail.totalOfLosingBattle++;
			}
			gameState.currentState = GameState.BattleLobby;
			dispatcher.Dispatch (GameEvent.ChangeGameState, gameState.currentState);
		}
	}
}
