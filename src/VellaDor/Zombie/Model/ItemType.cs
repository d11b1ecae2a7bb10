/*
 * Declares five enums: RewardType, NextTrigerCondition and ZombieType default to int, while
 * ItemType and IAPItemType are byte-backed.
 */
namespace VellaDor.Zombie.Model
{
    public enum RewardType
    {
        Gas,
        Diamond,
        BlueBox
    }

    public enum NextTrigerCondition
    {
        Time,
        Tap,
        Gas
    }

    public enum ZombieType
    {
        Walker,
        Fly,
    }

    /// <summary>
    /// AutoCollectProduction is pinned at 0; the blank line changes nothing, so values run on to
    /// TapUpgrade at 8 and Chest at 13.
    /// </summary>
    public enum ItemType : byte
    {
        AutoCollectProduction=0,
        CollectSurvivorWithoutRestart,
        ProfitBonus,
        LoadingTimeBonus,
        SurvivorProductiveBonus,
        RoomLeveUpBonus,
        MoveClock,
        CarUpgrade,

        TapUpgrade,
        ThreeBoxes,
        SpecialBluePrintBox,
        OneBox,
        RateDisplay,
        Chest,
    }
    
    public enum IAPItemType : byte {
        BestValue,
        Popular,
        Normal
    }
}
