/*
 * Add-friends button view whose Appear pops it in and out by scale. A disabled button is
 * deactivated outright; otherwise it is activated and scaled to full size, or shrunk to zero, over
 * 0.12 s.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class AddFriendView : View, IButton
	{
		public tk2dUIItem btnAddFriend;

		public tk2dSprite spAddFriend;

		public tk2dSprite spAddFriendBG;

		public tk2dTextMesh lbAddFriend;

		public Color activeTextColor;

		public Color inActiveTextColor;

		public GameObject diamonShop;

		[Inject]
		public IPlayerData playerData { get; set; }

		public ButtonClickSignal clickSignal { get; set; }

		public bool IsEnable { get; set; }

		public void Appear(bool isOn)
		{
			if (!IsEnable)
			{
				gameObject.SetActive(false);
			}
			else if (isOn)
			{
				gameObject.SetActive(true);
				// Killing the running scale tween first keeps a show and a hide from fighting over
				// the transform.
				transform.DOKill();
				transform.DOScale(Vector3.one, 0.12f).SetEase(Ease.OutBack);
			}
			else
			{
				transform.DOKill();
				transform.DOScale(Vector3.zero, 0.12f).SetEase(Ease.InBack);
			}
		}

		public GameObject buttonObj => gameObject;
	}
}
