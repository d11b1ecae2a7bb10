/*
 * Groups a player's sections (detail, bonus, car, tap, other info, analytics info, settings,
 * tutorial) as eight read-write properties; ToJson returns a plain string, unlike IRoomData's
 * JSONObject.
 */
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
    public interface IPlayerData
    {
        PlayerDetail Detail { get; set; }

        GlobalBonus Bonus { get; set; }

        Vehicle Car { get; set; }

        TapBonus Tap { get; set; }

        PlayerOtherInformation OtherInfo { get; set; }

        ExtraInformationForAnalytic ExtraInfoForAnalytic { get; set; }

        PlayerSettingsConfig Settings { get; set; }

        TutorialProgression Tutorial { get; set; }

        string ToJson();
    }
}
