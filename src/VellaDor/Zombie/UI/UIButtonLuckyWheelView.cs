/*
 * Lucky wheel button view that implements IButton. Appear tweens it to y -5 when asked to show and
 * IsEnable is true, and to y -25 in every other case, over 0.45 s. ChangeButtonState swaps the
 * icon, background sprite and label between a level-up state and the normal lucky wheel state.
 */
using VellaDor.Zombie.Common;
using UnityEngine;
using VellaDor.Zombie.Model;
using DG.Tweening;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class UIButtonLuckyWheelView : View, IButton
	{
		public tk2dSprite spLuckyWheelIcon;
        public tk2dSprite spLuckyWheelBG;
		public tk2dTextMesh lbLuckyWheel;
		public tk2dUIItem btnLucky;
		public GameObject NextOfferObj;
        public GameObject SaleManCountDown;
		public tk2dTextMesh lbsaleManOfferCountDown;
		public tk2dTextMesh nextOfferCountDown;
		public tk2dBaseSprite spSaleManIcon;
        public GameObject particle;

		public UIButtonLuckyWheelView ()
		{
		}

		public ButtonClickSignal clickSignal {
			get;
			set;
		}

		public bool IsEnable {
			get;
			set;
		}

		public void Appear (bool isOn)
		{

			// A show request on a disabled button still moves it to the hidden position.
			if (isOn && IsEnable) {
				transform.DOLocalMoveY (-5f, 0.45f).SetEase (Ease.OutBack);
			} else {
				transform.DOLocalMoveY (-25f, 0.45f).SetEase (Ease.InBack);
			}
		}

		public GameObject buttonObj {
			get {
				return this.gameObject;
			}
		}

        internal void ChangeButtonState(bool isLevelUp)
        {
            if (isLevelUp)
            {
                // Level-up state: Cancel icon on the active background with no label.
                spLuckyWheelIcon.SetSprite(IconName.Cancel);
                spLuckyWheelBG.SetSprite("button_circle_active");
                lbLuckyWheel.text = string.Empty;
            }
            else
            {
                // Normal state: lucky wheel icon, normal background and the localized
                // "TID_BT_LEVELUP" label.
                spLuckyWheelIcon.SetSprite(IconName.LuckyWheel);
                spLuckyWheelBG.SetSprite("button_circle_normal");
                lbLuckyWheel.text = I2.Loc.ScriptLocalization.Get("TID_BT_LEVELUP");
            }
        }
	}
}
