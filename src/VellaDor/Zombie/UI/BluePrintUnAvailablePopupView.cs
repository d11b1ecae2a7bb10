using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The notice that blueprints come with the ninth room (GamePopup.BluePrintUnAvailable).
    /// </summary>
    public class BluePrintUnAvailablePopupView : View
    {
    }
}
