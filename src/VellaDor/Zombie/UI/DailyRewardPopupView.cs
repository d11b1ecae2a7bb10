/*
 * Holds the daily reward popup's labels, item container and close button, and plays the diamond
 * flight to the top bar.
 */
using VellaDor.Utils;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using TMPro;

namespace VellaDor.Zombie.UI
{
	public class DailyRewardPopupView : View
	{	
		// ------ Component -------
		public TextMeshPro lbTimeLeft;
		public GameObject content;
		public Transform diamondEffect;
		public Transform diamondInTopBar;
		public Transform btnClose;

		public void GetDiamond(Vector2 position)
		{
			this.diamondEffect.gameObject.SetActive(true);
			this.diamondEffect.localScale = Vector3.one;
			this.diamondEffect.position = position;
			// The diamond pops to 1.2 scale over 0.15 s. It then moves to the top-bar diamond over
			// 1 s while shrinking, bumps up 1.2 times and back, and is hidden again.
			diamondEffect.transform.DOScale(Vector3.one * 1.2f, 0.15f).SetEase(Ease.OutBack).OnComplete(() => {
				diamondEffect.DOMove(diamondInTopBar.position, 1f, false);
				var initialScale = 0.53333336f;
				diamondEffect.DOScale(initialScale, 1f).OnComplete(()=> {
					diamondEffect.DOScale(initialScale * 1.2f, 0.05f).OnComplete(() =>{
						diamondEffect.DOScale(initialScale, 0.1f).OnComplete(()=> {
							this.diamondEffect.gameObject.SetActive(false);
						});
					});
				});
			});
		}
	}
}
