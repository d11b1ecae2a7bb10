/*
 * Gives a close button one parameterless Click action.
 */
namespace VellaDor.Zombie.UI
{
    public interface ICloseButton
    {
        void Click();
    }
}
