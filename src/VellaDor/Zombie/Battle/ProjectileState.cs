/*
 * Byte-backed projectile state with two values: Flying is 0 and Stop is 1.
 */
namespace VellaDor.Zombie.Battle
{
    public enum ProjectileState : byte
    {
        Flying,
        Stop
    }
}
