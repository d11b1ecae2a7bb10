using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Gives the spins an offer paid for, then tells the wheel's button and overview, whose
    /// running ad offer ends unless the flag keeps it.
    /// </summary>
    public class GetLuckySpinCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public bool isOfferKept { get; set; }

        [Inject]
        public int amount { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.luckySpinRemain += amount;
            dispatcher.Dispatch(GameEvent.GetLuckySpinFinished, isOfferKept);
        }
    }
}
