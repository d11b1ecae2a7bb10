/*
 * Unlocks a room when its blueprint condition and the player's gas allow it, and otherwise plays a
 * negative sound and raises NotEnoughGas. On success Execute starts UnlockRoom, which spends the
 * price, marks the room unlocked, resets its timers and revenue, recalculates revenue and shows a
 * build effect. Execute itself records the unlock for the player, clears first-time blueprint
 * state, re-equips the room's last weapon or ability and resets its attack bonuses.
 * EndBuildRoomSoundSFX then plays a numbered room sound two seconds later.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
	public class RoomUnlockCommand : Command
	{

		// Main goal of this command
		// Check if player is able to unlock room
		// Unlock room
		// If not able to unlock room give message

		[Inject]
		public UI.RoomMediator roomMediator { get; set; }

		[Inject]
		public IRoomData roomModel { get; set; }

		[Inject]
		public IPlayerData playerModel{ get; set; }

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set;}

		[Inject]
		public IRoutineRunner routine { get; set; }

        [Inject]
        public ChangeGasSignal changeGas { get; set; }

        [Inject]
        public EffectManager effectManager { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityData { get; set; }

        [Inject]
		public ChangeQuantityWeaponCardQuantitySignal changeWeaponCardQuantity { get; set;}

		[Inject]
		public EquipWeaponAndAbilitySignal equipWeaponAndAbilitySignal { get; set;}

		public override void Execute()
		{
			// Passes when the room is not on its first unlock, when enough blueprints are
			// collected, or when IsAbleToBuildWithBluePrint is set. BlueprintNumber 3 against
			// TotalBluePrint 3 passes, and against 2 it fails. A failure here ends at the same
			// negative sound and NotEnoughGas event as a lack of gas.
			if (roomMediator.roomModel.IsFirstTimeUnlocked == false || roomModel.UnlockCondition.BlueprintNumber <= roomModel.BluePrint.TotalBluePrint || roomModel.IsAbleToBuildWithBluePrint)
			{
				// Having exactly the price is enough.
				if (playerModel.Detail.gas >= roomModel.UnlockCondition.Price)
				{
					routine.StartCoroutine(UnlockRoom());
                    Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SFX_RoomBuilt);

                    // The counter stops at 9: 8 becomes 9 and 9 stays 9, so the sound names that
                    // EndBuildRoomSoundSFX builds from it go no higher than Room_9.
                    if (playerModel.Detail.totalRoomUnderTenUnlocked < 9)
                    {
                        playerModel.Detail.totalRoomUnderTenUnlocked++;
                    }
                    playerModel.Detail.roomIDUlockedCollection.Add(roomMediator.roomModel.Info.ID);
                    // The stored maximum only rises, because it keeps the larger of itself and
                    // totalRoomIDUnlocked.
                    playerModel.Detail.maxTotalRoomUnlock = Mathf.Max(playerModel.Detail.maxTotalRoomUnlock, playerModel.Detail.totalRoomIDUnlocked);

                    routine.StartCoroutine(EndBuildRoomSoundSFX());
					// On the first unlock of a room with ID 10 or more, the blueprints are reset
					// and the flag is cleared. A later unlock of the same room then passes the
					// first check without blueprints.
					if (roomMediator.roomModel.Info.ID >= 10 && roomMediator.roomModel.IsFirstTimeUnlocked)
					{
						roomModel.BluePrint.Reset();
						roomMediator.roomModel.IsFirstTimeUnlocked = false;
					}
					dispatcher.Dispatch(GameEvent.UnlockRoomSuccess);

                    IWeaponAndAbility weapon = weaponAndAbilityData.FindByName(roomMediator.roomModel.WeaponName);
                    IWeaponAndAbility lastWeapon = weaponAndAbilityData.FindByName(roomMediator.roomModel.LastWeaponName);
                    IWeaponAndAbility ability = weaponAndAbilityData.FindByName(roomMediator.roomModel.AbilityName);
                    IWeaponAndAbility lastAbility = weaponAndAbilityData.FindByName(roomMediator.roomModel.LastAbilityName);

                    UI.RoomView.currentRoomView = roomMediator.view;
					// The last weapon is re-equipped into this room only when the room has no
					// weapon now, the last one is found and its roomIdEquip is 0. Abilities follow
					// the same rule below.
					if (weapon == null && lastWeapon != null && lastWeapon.roomIdEquip == 0)
					{
						equipWeaponAndAbilitySignal.Dispatch(lastWeapon.Name, roomMediator.roomModel.ID);
					}

					if (ability == null && lastAbility != null && lastAbility.roomIdEquip == 0)
					{
						equipWeaponAndAbilitySignal.Dispatch(lastAbility.Name, roomMediator.roomModel.ID);
					}
					// These resets run after the re-equip checks, which have already read the last
					// names.
					roomMediator.roomModel.LastWeaponName = "empty";
					roomMediator.roomModel.LastAbilityName = "empty";
					roomMediator.roomModel.AtkDmgBonus = 1;
					roomMediator.roomModel.AtkSpeedBonus = 1;
					return;
				}
			}
            Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SFX_Negative);
            dispatcher.Dispatch(GameEvent.NotEnoughGas);
		}
        
        IEnumerator EndBuildRoomSoundSFX()
        {
            yield return new Utils.WaitForRealSeconds(2);
            // The counter is read after the two-second wait: if this unlock raised it from 3 to 4,
            // the sound played is Room_4.
            Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(string.Format("Room_{0}", playerModel.Detail.totalRoomUnderTenUnlocked));
        }
        
        IEnumerator UnlockRoom()
        {
            dispatcher.Dispatch(GameEvent.UpdateGas);
			changeGas.Dispatch(-roomModel.UnlockCondition.Price,true);
			roomModel.IsUnlocked = true;

			// A still-active effect from an earlier unlock is hidden before a new one is spawned
			// under this room.
			if (effectManager.roomUnlockFX != null && effectManager.roomUnlockFX.activeInHierarchy)
            {
                effectManager.roomUnlockFX.SetActive(false);
            }
            effectManager.roomUnlockFX = ObjectPool.Spawn(ResourceConfig.FXRoomBuilding, this.roomMediator.transform);
            effectManager.roomUnlockFX.transform.localPosition = Vector3.zero;
            GameObject unlockFX = effectManager.roomUnlockFX;
			roomModel.IsUnlocked = true;
			roomModel.CurrentLoadingTime = 0;
			roomModel.CurrentRoomRevenue = 0;
			// The base time is divided by the room's bonus and multiplied by the player's: base
			// 10, room bonus 2 and player bonus 0.5 give 2.5.
			roomModel.TotalLoadingTime = roomModel.Info.BaseLoadingTime / roomModel.LoadingTimeBonus * playerModel.Bonus.LoadingTimeBonus;
			ZombieMath.ReCalculatedRoomRevenue(roomModel, playerModel);
			// A room built while coffee time runs takes its boost too, which the boost's end undoes.
			if (playerModel.Bonus.IsCoffeeTimeActivated)
			{
				roomModel.RoomRevenue *= ZombieGameConstant.CoffeTimeProfitBonus;
				roomModel.TotalLoadingTime *= (1f / ZombieGameConstant.CoffeTimeProfitBonus);
			}
			roomMediator.InitEventWhenUnlockRoomSuccess();
			roomUnlockSuccessSignal.Dispatch(roomMediator,roomModel);
            // This unlock's own effect is recycled after 4 seconds, even if another unlock
            // replaced roomUnlockFX meanwhile.
            yield return new WaitForSeconds(4);
            ObjectPool.Recycle(unlockFX);
        }
    }
}
