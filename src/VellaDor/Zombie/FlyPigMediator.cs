/*
 * Connects a FlyPig view to the game. A click dispatches the tap signal with the view, and a death
 * destroys the view and stops its looping fire sound. Disabling the mediator stops that sound, and
 * enabling it starts a new loop if the old one is not playing. Errors on disable and enable are
 * swallowed.
 */
using VellaDor.Utils;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie
{
    public class FlyPigMediator : EventMediator
    {

        [Inject]
        public FlyPig view { get; set; }

        [Inject]
        public TapOnZombieSignal tapSignal { get; set; }

        public override void OnRegister()
        {
            view.zombieDieSignal.AddListener(OnZombieDie);
            view.flyPigItem.OnClick += () => { this.OnClick(); };
        }

        public void OnZombieDie()
        {
            view.Destroy();
            ServiceLocator.Get<ISoundEngine>().StopSFX(view.sound);
        }


        void OnClick()
        {
            tapSignal.Dispatch(view);
        }

        void OnDisable()
        {
			try{ServiceLocator.Get<ISoundEngine> ().StopSFX (view.sound);}catch{}
        }

        void OnEnable()
        {
			try {
				// The new AudioSource replaces the reference in the view, so later stops act on
				// the loop that is actually playing.
				if (!view.sound.isPlaying) 
				{
					view.sound = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.FireIgnite, true);
				}
			} catch {
					
			}
        }
    }
}
