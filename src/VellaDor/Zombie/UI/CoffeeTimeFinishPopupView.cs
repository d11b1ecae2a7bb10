using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Holds the widgets of the popup shown when coffee time ends.
    /// </summary>
    public class CoffeeTimeFinishPopupView : View
    {
        public tk2dTextMesh lbGasProduced;
        public tk2dUIItem btnAwesome;
    }
}
