/*
 * Battle button view that slides in to local x -0.5 when shown and enabled, and otherwise slides
 * out to x 8 and deactivates when that tween ends.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class BattleButtonView : View, IButton
	{
		public tk2dUIItem btnBattle;

		[Inject]
		public IPlayerData playerData { get; set; }

		public ButtonClickSignal clickSignal { get; set; }

		public void Appear(bool isOn)
		{
			// Running tweens are killed without completing, so a hide cut short by a show never
			// fires its deactivate callback.
			transform.DOKill();
			if (isOn && IsEnable)
			{
				gameObject.SetActive(true);
				transform.DOLocalMoveX(-0.5f, 0.6f).SetEase(Ease.OutBack);
			}
			else
			{
				transform.DOLocalMoveX(8f, 0.6f).SetEase(Ease.InBack).OnComplete(delegate
				{
					gameObject.SetActive(false);
				});
			}
		}

		public GameObject buttonObj => gameObject;

		public bool IsEnable { get; set; }
	}
}
