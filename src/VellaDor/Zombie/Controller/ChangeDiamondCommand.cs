using VellaDor.Big;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Applies a signed diamond change. A spend is sent as a negative amount and is added to the
    /// diamonds the player has spent.
    /// </summary>
    public class ChangeDiamondCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public BigDouble amount { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.diamond += amount;
            if (amount < 0)
            {
                playerData.OtherInfo.TotalDiamondsSpent -= amount;
            }
            dispatcher.Dispatch(GameEvent.UpdateDiamond);
        }
    }
}
