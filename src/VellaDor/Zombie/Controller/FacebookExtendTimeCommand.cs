using System;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class FacebookExtendTimeCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public override void Execute()
        {
            // Adds FacebookExtendTimeHours as whole seconds, so 2 hours adds 7200. The payday popup
            // opens itself on the finished event.
            playerData.Bonus.FacebookTimeRemain += Convert.ToInt64(TimeSpan.FromHours(ZombieGameConstant.FacebookExtendTimeHours).TotalSeconds);
            dispatcher.Dispatch(GameEvent.FacebookExtendTimeFinished);
        }
    }
}
