/*
 * Byte enum of thirty-one letter codes, from J at 0 to ZZ at 30.
 */
namespace VellaDor.Zombie
{
    public enum PostFixShortcut : byte
    {
        J, K, M, B, T, AA,
        BB, CC, DD, EE, FF,
        GG, HH, II, JJ, KK,
        LL, MM, NN, OO, PP,
        QQ, RR, SS, TT, UU,
        VV, WW, XX, YY, ZZ
    }
}
