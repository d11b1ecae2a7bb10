/*
 * Tracks the current and previous popup, opens by view or by GamePopup key, and closes the current
 * one with raiseCloseEvent defaulting to true.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.UI
{
    public interface IPopupController
    {
        IPopupView currentPopup { get; set; }

        IPopupView previousPopup { get; set; }
        
        void CloseCurrentPopup(bool raiseCloseEvent = true);

        void Close(IPopupView popup);

        void Open(IPopupView popup);

		void Open(GamePopup popupEnum);

		Dictionary<GamePopup, IPopupView> PopupDict { get; set; }
    }
}
