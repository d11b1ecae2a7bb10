using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Tells the player in the slide-in notice of a toolbox won by a tap, an ad or a move.
    /// </summary>
    public class UIIngameNotificationMediator : EventMediator
    {
        [Inject]
        public UIIngameNotificationView view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.GetOneToolBox, OnGetOneToolBox);
        }

        private void OnGetOneToolBox(IEvent evt)
        {
            view.ShowMessage(((GetOneToolBox)evt.data).name);
        }
    }
}
