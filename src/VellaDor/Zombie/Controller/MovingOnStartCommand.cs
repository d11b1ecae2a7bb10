using System.Collections;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Moves the shelter on: the survivors the gas has earned join at once, and when the car's
    /// trip ends the shelter starts again from an empty street. What lasts across moves stays:
    /// survivors, diamonds, toolboxes, the car's upgrades, the permanent bonus, the lifetime
    /// counters and the rooms' blueprints.
    /// </summary>
    public class MovingOnStartCommand : Command
    {
        /// <summary>
        /// The car's trip: the shelter scrolls to its top in 2 s (RoomHUDMediator.OnMovingOnStart),
        /// then the car waits 0.5 s and drives for 5 s (RestartMovingOnElementView.StartMoving).
        /// </summary>
        const float TripSeconds = 2f + 0.5f + 5f;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        [Inject]
        public IGlobalGameState globalState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

        public override void Execute()
        {
            Retain();
            playerData.Detail.lastTimeUsedMovingOn = alleyDateTime.Now().Ticks;
            signalManager.IsUsedMovingOnInThisSession = true;
            changeSurvivorSignal.Dispatch(ZombieMath.NumberOfSurvivorCanBeCollected(playerData));
            routineRunner.StartCoroutine(Trip());
        }

        private IEnumerator Trip()
        {
            yield return new WaitForSeconds(TripSeconds);
            foreach (RoomViewModel room in roomViewModels)
            {
                StartAgain(room.model);
            }
            playerData.Detail.gas = 0;
            playerData.Detail.roomIDUlockedCollection.Clear();
            // The shop lists its gas and survivor items again after a move.
            playerData.Detail.boughtItemIDCollection.Clear();
            playerData.Bonus.SetToDefatulValueAfterMovingOn();
            playerData.OtherInfo.IsUnlocked9thRoom = false;
            // The car has driven off: the sixth room of the new street brings it back and opens
            // moving on again (RoomUnlockSuccessComand, GoMediator, RestartMovingOnElementMediator).
            playerData.Detail.isMovingOnUnlocked = false;
            playerData.OtherInfo.LifeTimeMovingOnFinished++;
            globalState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.MovingOnFinished);
            dispatcher.Dispatch(GameEvent.ChangeGameState, globalState.currentState);
            Release();
        }

        /// <summary>
        /// Puts a room back to its start. Its weapon and ability are taken off and remembered, for
        /// RoomUnlockCommand to put them back when the room is built again. Its blueprint stays:
        /// the parts of floors 1 to 9, the upgrades made with parts, and whether it was ever built.
        /// </summary>
        private void StartAgain(IRoomData room)
        {
            string weapon = room.WeaponName;
            string ability = room.AbilityName;
            List<int> parts = new List<int>(room.BluePrint.Data);
            int upgrades = room.DoubleProfitUpgradeTime;
            bool firstTimeUnlocked = room.IsFirstTimeUnlocked;
            weaponAndAbilityCollection.ResetByName(weapon);
            weaponAndAbilityCollection.ResetByName(ability);
            room.SetToDefaultValue();
            room.LastWeaponName = weapon;
            room.LastAbilityName = ability;
            room.DoubleProfitUpgradeTime = upgrades;
            room.IsFirstTimeUnlocked = firstTimeUnlocked;
            if (room.Info.ID <= 9)
            {
                room.BluePrint.Data = parts;
            }
        }
    }
}
