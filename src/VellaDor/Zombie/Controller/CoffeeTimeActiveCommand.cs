using System.Collections;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Starts the timed boost. Each room's revenues are multiplied by the bonus and its loading
    /// time divided by it, and this is undone after CoffeeTimeSecond.
    /// </summary>
    public class CoffeeTimeActiveCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        public override void Execute()
        {
            // Super gives x4 instead of x2. It is used once and cleared when the boost ends.
            if (playerData.Bonus.IsSuperCoffeeTimeAvailable)
            {
                ZombieGameConstant.CoffeTimeProfitBonus = 4f;
            }
            else
            {
                ZombieGameConstant.CoffeTimeProfitBonus = ZombieGameConstant.DefaultCoffeeTimeProfiBonus;
            }
            // A boost saved while it ran is applied again to the rooms loaded without it, for the
            // time it had left; a new one starts its full time.
            if (!playerData.Bonus.IsCoffeeTimeActivated)
            {
                playerData.Bonus.CoffeeTimeCountDownRemain = (int)ZombieGameConstant.CoffeeTimeSecond;
                playerData.Bonus.CoffeeTimeGasProduced = 0;

                playerData.OtherInfo.TotalCoffeTimeUsed++;
            }
            playerData.Bonus.IsCoffeeTimeActivated = true;

            routineRunner.StartCoroutine(DeactivateCoffeeTime());

            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                roomViewModelCollection[i].model.CurrentRoomRevenue *= ZombieGameConstant.CoffeTimeProfitBonus;
                roomViewModelCollection[i].model.RoomRevenue *= ZombieGameConstant.CoffeTimeProfitBonus;
                // Example: a bonus of 2 turns a 10 s loading time into 5 s.
                roomViewModelCollection[i].model.TotalLoadingTime *= (1f / ZombieGameConstant.CoffeTimeProfitBonus);
            }
            dispatcher.Dispatch(GameEvent.CoffeeTimeActivated);
            dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
        }

        IEnumerator DeactivateCoffeeTime()
        {
            // The undo uses the static CoffeTimeProfitBonus as it is now, so it must still hold
            // the value used when the boost was applied. The time left is kept with the game.
            while (playerData.Bonus.CoffeeTimeCountDownRemain > 0)
            {
                yield return new WaitForRealSeconds(1);
                playerData.Bonus.CoffeeTimeCountDownRemain--;
            }
            playerData.Bonus.IsCoffeeTimeActivated = false;
            playerData.Bonus.IsSuperCoffeeTimeAvailable = false;
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                roomViewModelCollection[i].model.CurrentRoomRevenue *= (1f / ZombieGameConstant.CoffeTimeProfitBonus);
                roomViewModelCollection[i].model.RoomRevenue *= (1f / ZombieGameConstant.CoffeTimeProfitBonus);
                roomViewModelCollection[i].model.TotalLoadingTime *= (ZombieGameConstant.CoffeTimeProfitBonus);
                // Every room was boosted and is undone; only a room with a view shows it.
                if (roomViewModelCollection[i].view == null) continue;
                roomViewModelCollection[i].view.SetGasProduction(ZombieMath.ConvertToWackyString(roomViewModelCollection[i].model.CurrentRoomRevenue, 2));
            }
            dispatcher.Dispatch(GameEvent.CoffeeTimeFinished);
            playerData.Bonus.CoffeeTimeGasProduced = 0;
            // The static is reset only after the undo loop, which still needs the boosted value.
            ZombieGameConstant.CoffeTimeProfitBonus = ZombieGameConstant.DefaultCoffeeTimeProfiBonus;
        }

    }
}
