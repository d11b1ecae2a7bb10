/*
 * Byte enum of sixteen zombie codes, numbered implicitly from Type1 at 0 to Godzilla at 15.
 */
namespace VellaDor.Zombie.Battle {
    public enum ZombieCodeName : byte {
        Type1,
        Type2,
        Type3,
        Skater,
        Football,
        Trashbag,
        Biker,
        Tank,
        Bigblob,
        KingKong,
        Golem,
        AirBalloon,
        Flying,
        Pilot,
        Alien,
        Godzilla,
    }
}
