/*
 * Dispatches GameEvent.GatherSurvivorFinished once no room is both unlocked and not yet gathered.
 * While any such room remains, it does nothing.
 */
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Controller
{
    public class GatherSurvivorCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

        public override void Execute()
        {
            // With no unlocked rooms, the search finds nothing and the event fires.
            if (roomViewModelList.Find(e => e.model.IsUnlocked && !e.model.IsGathered) == null)
            {
                dispatcher.Dispatch(GameEvent.GatherSurvivorFinished);
            }
        }
    }

}
