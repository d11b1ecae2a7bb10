/*
 * Moves a room's pending revenue into the player's gas through ChangeGasSignal, then empties the
 * room and clears its production label.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Big;

namespace VellaDor.Zombie.Controller
{
    public class CollectGasCommand : Command
    {
        [Inject]
        public RoomMediator roomMediator { get; set; }

        [Inject]
        public IRoomData model { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        public override void Execute()
        {
            // Amounts of 0.1 or less stay in the room, and nothing is sent.
            if (model.CurrentRoomRevenue > (BigDouble)0.1)
            {
                changeGasSignal.Dispatch(model.CurrentRoomRevenue, true);
                model.CurrentRoomRevenue = 0;
                // Rooms that auto-collect keep their loading progress; the others restart it from
                // 0.
                if (!model.AutoCollectProduction)
                {
                    model.CurrentLoadingTime = 0;
                }
                roomMediator.view.SetGasProduction(string.Empty);
            }
        }
    }
}
