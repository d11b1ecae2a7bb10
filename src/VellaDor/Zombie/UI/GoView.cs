/*
 * Slides the moving-on button in to x 0.5 when asked and enabled, or out to x -9.5 and then
 * deactivates it; the mediator sets IsEnable and clickSignal.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using static VellaDor.Zombie.Common.Debugger;
using I2.Loc;

namespace VellaDor.Zombie.UI {
    public class GoView : View, IButton {
        public tk2dUIItem btnGO;
        public ButtonClickSignal clickSignal { get; set; }

        public void Appear (bool isOn) {
            // Stops any running slide first, so the completion of an earlier hide cannot
            // deactivate the button after a later show.
            transform.DOKill();
            if (isOn && IsEnable) {
                gameObject.SetActive (true);
                transform.DOLocalMoveX (0.5f, 0.6f).SetEase (Ease.OutBack);
            } else {
                transform.DOLocalMoveX (-9.5f, 0.6f).SetEase (Ease.InBack)
                    .OnComplete (() => gameObject.SetActive (false));
            }
        }

        public GameObject buttonObj {
            get {
                return gameObject;
            }
        }

        public bool IsEnable { get; set; }
    }
}
