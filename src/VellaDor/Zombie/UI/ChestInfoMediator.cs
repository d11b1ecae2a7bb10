/*
 * Registers the chest info view in the service locator, resets it, and closes it when its
 * background is tapped. Clearing openOther before closing keeps the end of the close from
 * reopening the panel.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
	public class ChestInfoMediator : EventMediator
	{
		[Inject]
		public ChestInfoView view { set; get; }


		public override void OnRegister ()
		{
			view.btnBG.OnClick += OnBGClick;
		ServiceLocator.Set<ChestInfoView> (view);
			view.Init ();
		}

		private void OnBGClick(){
			if (view.apear) {
				view.openOther = false;
				view.Apear (false);
			}
		}
	}
}
