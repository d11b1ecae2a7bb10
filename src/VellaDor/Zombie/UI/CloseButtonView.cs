using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Holds the close button item for CloseButtonMediator.
    /// </summary>
    public class CloseButtonView : View
    {
        public tk2dUIItem closeItem;

        protected override void Awake()
        {
            base.Awake();
        }
    }
}
