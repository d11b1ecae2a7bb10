/*
 * Byte enum of chest reward kinds: Diamond, BluePrint and Card.
 */
namespace VellaDor.Zombie.UI
{
    public enum ChestRewardType : byte
    {
        Diamond,
        BluePrint,
        Card
    }
}
