/*
 * Upgrade button view that implements IButton. ShowAnimation turns the button Animation on or off,
 * and on turning off restores a fixed rest pose and hides the star effect. Appear slides the
 * button to y -5 when shown and enabled, otherwise to y -20.
 */
using VellaDor.Zombie.Common;
using UnityEngine;
using DG.Tweening;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class UIUpgradeView : View, IButton
	{
		public tk2dUIItem upgradeItem;
		public Animation buttonAnim;
		public GameObject starFX;

		public bool IsEnable {
			get;
			set;
		}

		public ButtonClickSignal clickSignal {
			get;
			set;
		}

		internal void ShowAnimation (bool show = true)
		{
			if (show) {
				buttonAnim.enabled = true;
			} else {
				buttonAnim.enabled = false;
				// Disabling the Animation leaves the transform where it stopped, so the position
				// and rotation are reset explicitly.
				buttonAnim.transform.localPosition = new Vector3 (10.83f, -47.6f, 0);
				buttonAnim.transform.localRotation = Quaternion.identity;
				starFX.SetActive (false);
			}
		}

		public void Appear (bool isOn)
		{

			if (isOn && IsEnable) {
				transform.DOLocalMoveY (-5f, 0.456f).SetEase (Ease.OutBack);
			} else {
				transform.DOLocalMoveY (-20f, 0.456f).SetEase (Ease.InBack);
			}
		}

		public GameObject buttonObj {
			get {
				return this.gameObject;
			}
		}
	}
}
