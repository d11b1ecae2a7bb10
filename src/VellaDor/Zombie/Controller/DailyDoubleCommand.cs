/*
 * Records when the daily double was used and counts the use. It then doubles the pending revenue
 * of every unlocked room that has a view and refreshes that room's gas label.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
    public class DailyDoubleCommand : Command
    {

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }



        public override void Execute()
        {
            playerData.OtherInfo.LastTimeUseDailyDouble = AlleyDateTime.NowTicks();

            playerData.OtherInfo.TotalDailyDoubleUsed++;

            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                // Locked rooms and rooms without a view keep their pending revenue. RoomRevenue
                // itself is not touched, only the amount waiting to be collected.
                if (roomViewModelCollection[i].view != null && roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].model.CurrentRoomRevenue *= 2;

                    roomViewModelCollection[i].view.SetGasProduction(ZombieMath.ConvertToWackyString(roomViewModelCollection[i].model.CurrentRoomRevenue, 2));
                }
            }
        }
    }
}
