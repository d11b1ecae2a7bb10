/*
 * Registers itself with the popup controller under FinishAllBattle when it is registered; Open and
 * Close only animate the popup's transform in and out.
 */
using strange.extensions.mediation.impl;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Battle.UIMediator
{
	/// <summary>
	/// Tells the player that every wave has been won.
	/// </summary>
	public class FinishAllBattlePopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public FinishAllBattlePopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		public override void OnRegister()
		{
			// Adding itself to PopupDict is how the popup controller finds this popup by its
			// GamePopup key.
			popupController.PopupDict.Add(GamePopup.FinishAllBattle, this);
		}

		public GamePopup Name
		{
			get { return GamePopup.FinishAllBattle; }
		}

		public void Open()
		{
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
