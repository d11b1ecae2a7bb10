using VellaDor.Big;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Applies a signed gas change. A gain that counts is added to the gas earned since moving on,
    /// in this session and in the player's lifetime, which the survivor and level formulas read,
    /// and, during coffee time, to what the coffee time made.
    /// </summary>
    public class ChangeGasCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public BigDouble amount { get; set; }

        [Inject]
        public bool isEarned { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.gas += amount;
            if (isEarned && amount > 0)
            {
                playerData.Detail.totalGasSinceLastTimeReset += amount;
                playerData.Detail.sessionGasEarning += amount;
                playerData.Detail.totalLifeTimeGas += amount;
                if (playerData.Bonus.IsCoffeeTimeActivated)
                {
                    playerData.Bonus.CoffeeTimeGasProduced += amount;
                }
            }
            dispatcher.Dispatch(GameEvent.UpdateGas);
        }
    }
}
