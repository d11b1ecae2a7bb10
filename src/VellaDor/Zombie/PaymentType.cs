/*
 * Byte enum of payment kinds: Gas is 0 and None comes last at 3.
 */
namespace VellaDor.Zombie {
    public enum PaymentType : byte {
        Gas,
        Survivor,
        Diamond,
        None
    }
}
