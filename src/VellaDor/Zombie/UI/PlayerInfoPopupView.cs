/*
 * Fills the stats panel from the player model; PlayerInfoPopupMediator calls it on each open.
 * Large values pass through ZombieMath.ConvertToWackyString, mostly with two decimals. Fractions
 * use the P0 percent format, so a car distance bonus of 0.25 shows as 25 percent.
 */
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using VellaDor.Big;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoPopupView : View
    {
        public StatsView stats;

        internal void SetStatsView(IPlayerData playerModel)
        {
            stats.lbLevel.text = playerModel.Detail.level.ToString();
			stats.lbLevelName.text = ServiceLocator.Get<LevelNameData>().ConvertToRealName(playerModel.Detail.level);
            stats.lbCarDistance.text = playerModel.Car.DistanceBonus.ToString("P0");
            stats.lbCarLevel.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_LV") + playerModel.Car.Level.ToString();
            stats.lbLifeTimeGas.text = ZombieMath.ConvertToWackyString(playerModel.Detail.totalLifeTimeGas, 2);
            stats.lbSessionEarning.text = ZombieMath.ConvertToWackyString(playerModel.Detail.totalGasSinceLastTimeReset, 2);
            stats.lbLifeTimeZombiesKilled.text = ZombieMath.ConvertToWackyString(playerModel.OtherInfo.LifeTimeZombiesKilled);
            stats.lbTotalSurvivor.text = ZombieMath.ConvertToWackyString(playerModel.Detail.survivor, 2);
            stats.lbTapLevel.text =I2.Loc.ScriptLocalization.Get("TID_TEXT_LV") + playerModel.Tap.Level.ToString();
            // Formats Tap.Level itself with P0, so level 3 shows as 300 percent.
            stats.lbTapProfit.text = playerModel.Tap.Level.ToString("P0");
			// The bonus is scaled by 100 and passed through RoundSmall(200) before formatting, and
			// a literal percent sign is appended.
			stats.lbTotalSurvivorProfitBonus.text = ZombieMath.ConvertToWackyString((playerModel.Bonus.TotalSurivorProfitBonus * 100).RoundSmall(200), 2) + " %";
            stats.lbSurvivorProfitBonus.text = playerModel.Bonus.SurvivorProfitBonus.ToString("P0");
        }
    }
}
