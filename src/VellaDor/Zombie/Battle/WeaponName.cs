/*
 * Declares three byte-backed weapon enums: LifeTimeType (Distance 0, Time 1), MovementType
 * (Straight 0, Parabol 1, Stationary 2) and WeaponName, whose thirty members take implicit values
 * from AlarmClock at 0 to YoloBomb at 29.
 */
namespace VellaDor.Zombie.Battle
{
    public enum LifeTimeType : byte {
        Distance,
        Time
    }

    public enum MovementType : byte {
        Straight,
        Parabol,
        Stationary
    }

    /// <summary>
    /// Values follow declaration order, so inserting a member shifts every later value.
    /// </summary>
    public enum WeaponName : byte
    {
        AlarmClock,
        SeedsSpitter,
        ElectricGenerator,
        ExpiredCanned,
        ButcherKnife,
        NeedleRifle,
        FelixHammer,
        WaterHose,
        RadioWave,
        Crossbow,
        Dumbbells,
        Cocktail,
        Flamethrower,
        AcidRain,
        SniperRifl,
        Slingshot,
        ThrowingStars,
        NoisyCicada,
        LittleFlyingBomb,
        ZapGun,
        PitchingMachine,
        Grenade,
        GoldenGun,
        SandalwoodPistol,
        ThunderboltRod,
        MachineGun,
        IrrationalRailGun,
        GigaBuster,
        Rino,
        YoloBomb,
    }
}
