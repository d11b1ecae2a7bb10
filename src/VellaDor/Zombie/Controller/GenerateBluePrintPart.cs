using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class GenerateBluePrintPart: Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        /// <summary>
        /// Gives one missing part to a floor short of parts, picked at random among the floors up
        /// to the one after the last unlocked (3 parts up to the ninth, BlueprintNumber above, as
        /// the shop counts them). The floor's room shows the part, and GameEvent.OpenBluePrintBox
        /// names the floor for the box opening. With no floor short of parts nothing happens.
        /// </summary>
        public override void Execute()
        {
            List<RoomViewModel> rooms = roomViewModelCollection.FindAll(e => e.model.Info.ID <= playerData.Detail.totalRoomIDUnlocked + 1
                && e.model.BluePrint.TotalBluePrint < PartCount(e.model));
            if (rooms.Count == 0 || !TakeBox())
                return;

            RoomViewModel room = rooms[UnityEngine.Random.Range(0, rooms.Count)];
            List<int> missing = new List<int>();
            for (int part = 1; part <= PartCount(room.model); part++)
            {
                if (!room.model.BluePrint.Data.Contains(part))
                    missing.Add(part);
            }
            int newPart = missing[UnityEngine.Random.Range(0, missing.Count)];
            room.model.BluePrint.Data.Add(newPart);
            room.view.getOneBluePrintSignal.Dispatch(newPart);
            dispatcher.Dispatch(GameEvent.OpenBluePrintBox, room.model.Info.ID);
        }

        /// <summary>
        /// The box that pays for the part; the special box is spent before this command runs.
        /// </summary>
        protected virtual bool TakeBox()
        {
            return true;
        }

        private static int PartCount(IRoomData room)
        {
            return room.Info.ID <= 9 ? 3 : room.UnlockCondition.BlueprintNumber;
        }
    }
}
