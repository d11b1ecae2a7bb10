/*
 * HUD coffee-time button implementing IButton. Appear slides it vertically in or out instead of
 * switching it off, and SetCoffeeTimeAvailable switches between the ready and unavailable looks
 * and sets the caption text and colour.
 */
using UnityEngine;
using DG.Tweening;
using Debugger = VellaDor.Zombie.Common.Debugger;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using UnityEngine.UI;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeView : View, IButton
    {
        public bool IsEnable { get; set; }

        public ButtonClickSignal clickSignal { get; set; }

        public GameObject coffeeReady;
        public GameObject coffeeUnavailable;
        public tk2dTextMesh workFasterText;
        public tk2dTextMesh lbCountDown;
        public tk2dUIItem btnViewAd;
        public GameObject GlowFX;

        public void Appear(bool isOn)
        {
            // The button slides in to -5 only when both isOn and IsEnable are true; otherwise it
            // goes to -20. A button that was never enabled therefore stays out even when
            // ButtonController asks it to appear.
            if (isOn && IsEnable)
            {
                transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.DOLocalMoveY(-20, 0.5f).SetEase(Ease.InBack); 
            }
        }

        public GameObject buttonObj
        {
            get
            {
                return gameObject;
            }
        }

        public void SetCoffeeTimeAvailable(bool isAvailable = true)
        {
            if (isAvailable)
            {
                workFasterText.text = I2.Loc.ScriptLocalization.Get("TID_COFFETIME_7");
                // Channels are divided by 255 to turn 0–255 values into Unity's 0–1 range. For
                // example, 184f / 255 is about 0.72.
                workFasterText.color = new Color(255f / 255, 184f / 255, 34f / 255, 1);
            }
            else
            {
                workFasterText.text = string.Empty;
                workFasterText.color = new Color(229f / 255, 0f, 0f, 1);
            }
            // The two objects are set to opposite states, so only one look is visible.
            coffeeReady.SetActive(isAvailable);
            coffeeUnavailable.SetActive(!isAvailable);
        }
    }
}
