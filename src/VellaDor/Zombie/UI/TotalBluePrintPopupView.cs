using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The roof-top's popup (GamePopup.TotalBluePrint): the toolboxes and special boxes held, and
    /// the way on to the blueprints.
    /// </summary>
    public class TotalBluePrintPopupView : View
    {
        public tk2dTextMesh lbTotalToolBox;
        public tk2dTextMesh lbTotalUniqueToolBox;

        public tk2dUIItem btnOpen;
    }
}
