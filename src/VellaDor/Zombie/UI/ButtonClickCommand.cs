/*
 * Byte enum of three button commands: OpenABox 0, Upgrade 1, UnlockRoom 2.
 */
namespace VellaDor.Zombie.UI
{
    public enum ButtonClickCommand : byte
    {
        OpenABox,
        Upgrade,
        UnlockRoom
    }
}
