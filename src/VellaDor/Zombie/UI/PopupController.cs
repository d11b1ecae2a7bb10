/*
 * Tracks the one popup shown at a time and the one shown before it. Open closes the current popup
 * and raises InGamePopupClose, then opens the new one and raises InGamePopupOpen.
 * CloseCurrentPopup moves the current popup into previousPopup. The controller registers itself
 * with ServiceLocator under its interface in the constructor, and under its own type after
 * injection.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie;
using VellaDor.Utils;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
    public partial class PopupController : IPopupController
    {
        public PopupController()
        {
            ServiceLocator.Set<IPopupController>(this);
            PopupDict = new Dictionary<GamePopup, IPopupView>();
        }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// Closes the given view without changing currentPopup or previousPopup.
        /// </summary>
        public void Close(IPopupView popup)
        {
            popup.Close();
            ServiceLocator.Get<ISoundEngine>().CrossInMusic();
            dispatcher.Dispatch(GameEvent.InGamePopupClose);
        }

        public void CloseCurrentPopup(bool raiseCloseEvent = true)
        {
            if (currentPopup != null)
            {
                currentPopup.Close();

                previousPopup = currentPopup;

                currentPopup = null;

                if (raiseCloseEvent)
                    dispatcher.Dispatch(GameEvent.InGamePopupClose);
            }
        }

        public void Open(IPopupView popup)
        {
            // Reopening the popup already shown does nothing: it plays no sound and raises no
            // events.
            if (popup == currentPopup)
                return;

            previousPopup = currentPopup;
            

            if (previousPopup != null)
            {
                previousPopup.Close();

                dispatcher.Dispatch(GameEvent.InGamePopupClose);
            }

            currentPopup = popup;
            currentPopup.Open();
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Pop_Up);

            dispatcher.Dispatch(GameEvent.InGamePopupOpen);
        }

        public void Open(GamePopup popupEnum)
        {

            // The Dictionary indexer throws KeyNotFoundException for a popup that is not
            // registered in PopupDict.
            Open(PopupDict[popupEnum]);

        }

        public IPopupView currentPopup { get; set; }
        public IPopupView previousPopup { get; set; }
        public Dictionary<GamePopup, IPopupView> PopupDict { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            // This runs after injection, so code that fetches the concrete type finds the
            // dispatcher already set.
            ServiceLocator.Set<PopupController>(this);
        }
    }
}
