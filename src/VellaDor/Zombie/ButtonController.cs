/*
 * Keeps one IButton per ButtonState and shows, hides or enables the registered buttons as a group
 * or one at a time. Mediators register their views with AddState and fetch this controller through
 * ServiceLocator, which PostConstruct fills. OpenAllButton and EnableAllButton apply the same
 * progress gates: the MovingOn button is skipped until six rooms are unlocked, and the battle
 * button is skipped until four rooms are unlocked and the chest-shop tutorial step flag is set.
 */
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie
{
    public class ButtonController
    {
        /// <summary>
        /// Holds at most one button per state, and the first button registered for a state keeps
        /// the slot.
        /// </summary>
        public Dictionary<ButtonState, IButton> buttonCollection = new Dictionary<ButtonState, IButton>();

        public ButtonController()
        {
        }

        public void AddState(ButtonState state, IButton button)
        {
            // A second AddState for a state that is already registered is ignored, so the earlier
            // button stays in place.
            if (!buttonCollection.ContainsKey(state))
            {
                buttonCollection.Add(state, button);
            }
        }

        /// <summary>
        /// Returns null when no button was registered for the state.
        /// </summary>
        public IButton GetButtonByStateName(ButtonState state)
        {
            if (buttonCollection.ContainsKey(state))
            {
                return buttonCollection[state];
            }
            return null;
        }

        /// <summary>
        /// With the default isOn of false this hides every button except the given one; the given
        /// button itself is left as it is.
        /// </summary>
        public void CloseAllButtonExcept(IButton button, bool isOn = false)
        {
            foreach (var pair in buttonCollection)
            {
                if (pair.Value == button)
                    continue; 
                pair.Value.Appear(isOn);
            }
        }

        public void OpenAllButton(bool isOn = true)
        {
            IPlayerData playerData = ServiceLocator.Get<IPlayerData>();
            foreach (var pair in buttonCollection)
            {
                // Skipped buttons are not hidden, only left alone. For example, with
                // totalRoomIDUnlocked at 5 the MovingOn button keeps whatever state it already
                // had.
                if (pair.Key == ButtonState.MovingOn && playerData.Detail.totalRoomIDUnlocked < 6)
                    continue;

                if (pair.Key == ButtonState.battle && (playerData.Detail.totalRoomIDUnlocked < 4 || !playerData.Tutorial.IsShowChestShopStep))
                    continue;
                pair.Value.Appear(isOn);
            }
        }

        /// <summary>
        /// Only sets IsEnable and does not move or show anything; views such as CoffeeTimeView read
        /// IsEnable inside Appear.
        /// </summary>
        public void EnableAllButton()
        {
            IPlayerData playerData = ServiceLocator.Get<IPlayerData>();
            foreach (var pair in buttonCollection)
            {
                if (pair.Key == ButtonState.MovingOn && playerData.Detail.totalRoomIDUnlocked < 6)
                    continue;

                if (pair.Key == ButtonState.battle && (playerData.Detail.totalRoomIDUnlocked < 4 || !playerData.Tutorial.IsShowChestShopStep))
                    continue;
                pair.Value.IsEnable = true;
            }
        }

        /// <summary>
        /// Matches by reference and stops at the first match; nothing happens if the button was
        /// never registered.
        /// </summary>
        public void OpenButton(bool isOn, IButton button)
        {
            foreach (var pair in buttonCollection)
            {
                if (pair.Value == button)
                {
                    pair.Value.Appear(isOn);
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing when the state has no registered button, unlike indexing the dictionary
        /// directly.
        /// </summary>
        public void OpenButton(bool isOn, ButtonState state)
        {
            foreach (var pair in buttonCollection)
            {
                if (pair.Key == state)
                {
                    pair.Value.Appear(isOn);
                    break;
                }
            }
        }

        [PostConstruct]
        public void PostConstruct()
        {
            Debugger.Log("Button controller setup");
            // Publishes this instance so that ServiceLocator.Get<ButtonController>() calls in the
            // mediators resolve to it.
            ServiceLocator.Set(this);
        }
    }
}
