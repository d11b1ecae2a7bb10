using strange.extensions.mediation.impl;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Forwards taps on a main-screen walker and stops it when it dies.
    /// </summary>
    public class WalkerMediator : EventMediator
    {
        [Inject]
        public Walker view { get; set; }

        [Inject]
        public TapOnZombieSignal tapSignal { get; set; }

        public override void OnRegister()
        {
            view.zombieDieSignal.AddListener(view.Destroy);
            view.walkerItem.OnClick += () => { tapSignal.Dispatch(view); };
        }
    }
}
