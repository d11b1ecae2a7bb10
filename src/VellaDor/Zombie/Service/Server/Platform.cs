/*
 * Byte platform enum under Service.Server: Android is 0 and iOS is 1.
 */
namespace VellaDor.Zombie.Service.Server
{
    public enum Platform : byte
    {
        Android = 0,
        iOS = 1,
    }
}
