/*
 * Starts or extends the fog-away boost and arranges its end. A start command only sets the
 * remaining time and restarts the countdown. A time of −1, or one strictly between FogAwayOneHour
 * and FogAwaySecond, restarts the countdown without touching the boost. Otherwise the use is
 * recorded, and if the boost is not yet applied, all profit and every room's RoomRevenue are
 * multiplied by FogAwayProfitBonus. When the countdown ends, ResetFogAway divides them back out
 * through the SignalManager's models.
 */
using System.Collections;
using System;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
namespace VellaDor.Zombie.Controller
{
    public class FogAwayActiveCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public int time { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        /// <summary>
        /// When true, Execute sets the remaining time and restarts the countdown, with no profit
        /// change.
        /// </summary>
        [Inject]
        public bool isStartCommand { get; set; }

        /// <summary>
        /// The wait length read by CountDown, set in Execute before each StartCountDown call.
        /// </summary>
        private int seconds;

        // The countdown that runs, whichever command started it, so that a later one can stop it.
        private static IEnumerator countDown;


        public override void Execute()
        {
            if (isStartCommand)
            {
                playerData.Bonus.FogAwayTimeRemain = time;
                seconds = time;
                StartCountDown();
                return;
            }

            // For −1 the countdown runs the full FogAwaySecond. FogAwayTimeRemain is not written
            // on this path.
            if (time == -1 || (time > ZombieGameConstant.FogAwayOneHour && time < ZombieGameConstant.FogAwaySecond))
            {
                seconds = time == -1 ? ZombieGameConstant.FogAwaySecond : time;
                StartCountDown();
                return;
            }

            playerData.Detail.lastTimeUsedFogAway = dateTime.Now().Ticks;
            playerData.Bonus.FogAwayTimeRemain = time;
            seconds = time;
			ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CoffeeTimeStart);
            playerData.OtherInfo.TotalYoloBoostUsed++;
            // If the boost is already applied, only the timer restarts, so profit is not
            // multiplied a second time.
            if (playerData.Bonus.IsApplyFogAway)
            {
                StartCountDown();
                dispatcher.Dispatch(GameEvent.ViewVideoFogAwayFinished);
                return;
            }

            StartCountDown();
            playerData.Bonus.IsApplyFogAway = true;
            ZombieMath.IncreaseAllProfit(ZombieGameConstant.FogAwayProfitBonus, playerData);
            for (int i = 0; i < roomViewModels.Count; i++)
            {
                roomViewModels[i].model.RoomRevenue *= ZombieGameConstant.FogAwayProfitBonus;
            }
            dispatcher.Dispatch(GameEvent.ViewVideoFogAwayFinished);
            dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
        }

        void StartCountDown()
        {
            // Stopping the stored coroutine first means only the latest countdown ends the boost.
            routineRunner.StopCoroutine(countDown);
            countDown = CountDown();
            routineRunner.StartCoroutine(countDown);
        }

        IEnumerator CountDown()
        {
            yield return new WaitForRealSeconds(seconds);
            ResetFogAway();
        }

        void ResetFogAway()
        {
            var signalManager = ServiceLocator.Get<SignalManager>();
            try
            {
                // Profit is divided out only if the boost was multiplied in, and the flag is then
                // cleared. An exception is logged, and if it comes before the flag is cleared, the
                // flag stays true.
                if (signalManager.playerData.Bonus.IsApplyFogAway)
                {
                    ZombieMath.IncreaseAllProfit(1f / ZombieGameConstant.FogAwayProfitBonus, signalManager.playerData);
                    for (int i = 0; i < ServiceLocator.Get<SignalManager>().roomViewModels.Count; i++)
                    {
                        signalManager.roomViewModels[i].model.RoomRevenue *= 1f / ZombieGameConstant.FogAwayProfitBonus;
                    }
                    signalManager.playerData.Bonus.IsApplyFogAway = false;
                    signalManager.dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

        }
    }
}
