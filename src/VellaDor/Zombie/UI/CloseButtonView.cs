/*
 * Close-button view that implements IButton by switching its GameObject on or off in Appear;
 * Appear does not check IsEnable.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class CloseButtonView : View, IButton
    {
        /// <summary>
        /// The mediator subscribes its click handler to this item's OnClick.
        /// </summary>
        public tk2dUIItem closeItem;

        public bool IsEnable { get; set; }

        public ButtonClickSignal clickSignal { get; set; }

        public GameObject buttonObj
        {
            get { return gameObject; }
        }

        /// <summary>
        /// Shows or hides the button.
        /// </summary>
        public void Appear(bool isOn)
        {
            gameObject.SetActive(isOn);
        }

        protected override void Awake()
        {
            base.Awake();
        }
    }
}
