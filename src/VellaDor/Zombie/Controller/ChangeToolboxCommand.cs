/*
 * Adds the injected toolboxNumber to the player's toolbox count, with no lower bound applied, and
 * dispatches GameEvent.UpdateToolbox so listeners refresh.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class ChangeToolboxCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public int toolboxNumber { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.toolbox += toolboxNumber;
            dispatcher.Dispatch(GameEvent.UpdateToolbox);
        }
    }
}
