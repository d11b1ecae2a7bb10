using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Holds no logic; it lets RateUsPopupMediator register.
    /// </summary>
    public class RateUsPopupView : View
    {
    }
}
