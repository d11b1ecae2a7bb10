/*
 * Byte enum of six shop tabs, BuyDiamond at 0 to ToolBox at 5.
 */
namespace VellaDor.Zombie.UI
{
    public enum ShopTabDefine : byte
    {
        BuyDiamond,
        Settings,
        GasUpgrade,
        DiamondUpgrade,
        SurvivorUpgrade,
        ToolBox,
    }
}
