using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The box opening (GamePopup.OpenBlueBox), part of the blueprint popup's prefab: the toolbox
    /// count and the box to open.
    /// </summary>
    public class OpenBlueBoxView : View
    {
        public tk2dTextMesh lbTotalToolBox;

        public tk2dUIItem btnOpen;
    }
}
