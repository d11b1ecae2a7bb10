/*
 * Level-up button view: Appear slides it up to y -5 when shown and enabled, or down to y -20 when
 * hidden, without deactivating it. ChangeButtonState switches the icon, background, icon scale,
 * label and label colour between the active look and the normal one.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using I2.Loc;

namespace VellaDor.Zombie.UI {
    public class LevelUpView : View, IButton {
        [SerializeField]
        public tk2dUIItem btnLevelUp;
        public tk2dSprite spLevelUpIcon;
        public tk2dSprite spLevelUpBG;
        public tk2dTextMesh lbLevelUp;
        public Color activeTextColor;
        public Color inActiveTextColor;

        public bool IsEnable { get; set; }
        public ButtonClickSignal clickSignal { get; set; }

        public GameObject buttonObj {
            get {
                return gameObject;
            }
        }

        public void Appear (bool isOn) {
            if (isOn) {
                // A show request while IsEnable is false leaves the button where it is.
                if (IsEnable) {
                    transform.DOLocalMoveY (-5, 0.4f).SetEase (Ease.OutBack);
                }
            } else {
                transform.DOLocalMoveY (-20, 0.4f).SetEase (Ease.InBack);
            }
        }

        /// <summary>
        /// True gives the active look: the Cancel icon scaled to 0.8, the active background and the
        /// TID_ADDFRIEND_4 label. False restores the LevelUp icon at full scale and the
        /// TID_BT_LEVELUP label.
        /// </summary>
        internal void ChangeButtonState (bool isLevelUp) {
            if (isLevelUp) {
                spLevelUpIcon.SetSprite (IconName.Cancel);
                spLevelUpBG.SetSprite ("button_circle_active");
                spLevelUpIcon.DOScale (Vector3.one * 0.8f, 0.4f).SetEase (Ease.OutBack, 0.6f, 0.2f);
                lbLevelUp.text = ScriptLocalization.Get ("TID_ADDFRIEND_4");
                lbLevelUp.color = activeTextColor;
            } else {
                spLevelUpIcon.SetSprite (IconName.LevelUp);
                spLevelUpBG.SetSprite ("button_circle_normal");
                spLevelUpIcon.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutBack, 0.6f, 0.2f);
                lbLevelUp.text = ScriptLocalization.Get ("TID_BT_LEVELUP");
                lbLevelUp.color = inActiveTextColor;
            }
        }
    }
}
