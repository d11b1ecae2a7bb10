using VellaDor.Big;
using strange.extensions.command.impl;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Buys a room's next level while gas covers its price and the room is below the top level:
    /// pays the price, applies the achievement of the level reached, and works out the next price
    /// and the room's revenue again.
    /// </summary>
    public class RoomLevelUpCommand : Command
    {
        [Inject]
        public RoomMediator roomMediator { get; set; }

        [Inject]
        public IRoomData roomModel { get; set; }

        /// <summary>
        /// True on the first level of each pass of a held button.
        /// </summary>
        [Inject]
        public bool isFirstOfPass { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public RoomLevelUpAchievementConfig achievementConfig { get; set; }

        public override void Execute()
        {
            BigDouble price = roomModel.NextUpgradePrice;
            if (playerData.Detail.gas < price || roomModel.Level >= RoomView.ROOM_MAX_LEVEL)
            {
                return;
            }
            roomModel.Level++;
            IRoomLeveUpAchievement achievement;
            if (achievementConfig.SingleRoom.TryGetValue(roomModel.Level, out achievement))
            {
                ApplyBonus(roomModel, achievement);
            }
            roomModel.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(roomModel);
            roomModel.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(roomModel, playerData);
            ZombieMath.ReCalculatedRoomRevenue(roomModel, playerData);
            // Paid after the new price is set, so the buttons that the gas update refreshes
            // compare the gas left with the next price.
            changeGasSignal.Dispatch(-price, false);
            roomMediator.OnChangeRevenueRate();
            if (isFirstOfPass)
            {
                roomMediator.showParticle();
            }
        }

        /// <summary>
        /// Multiplies the room's bonus of the achievement's type by its value.
        /// </summary>
        public static void ApplyBonus(IRoomData room, IRoomLeveUpAchievement achievement)
        {
            switch (achievement.BonusType)
            {
                case BonusType.Profit:
                    room.ProfitBonus *= achievement.BonusValue;
                    break;
                case BonusType.CollectingTimeSpeed:
                    room.LoadingTimeBonus *= achievement.BonusValue;
                    break;
                case BonusType.AtkDmg:
                    room.AtkDmgBonus *= achievement.BonusValue;
                    break;
                case BonusType.AtkSpeed:
                    room.AtkSpeedBonus *= achievement.BonusValue;
                    break;
            }
        }
    }
}
