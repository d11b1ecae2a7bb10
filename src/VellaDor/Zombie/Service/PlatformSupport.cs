/*
 * Lists supported platforms as bytes: Android is 0 and IOS is 1.
 */
namespace VellaDor.Zombie.Service
{
    public enum PlatformSupport : byte
    {
        Android = 0,
        IOS = 1,
    }
}
