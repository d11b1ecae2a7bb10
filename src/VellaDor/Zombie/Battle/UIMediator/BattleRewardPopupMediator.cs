/*
 * Registers itself with the popup controller under BattleReward and publishes its view in the
 * ServiceLocator. Open shows the current wave's chest type and animates the popup in. Clicking the
 * lucky-spin button dispatches the finish event and the bonus-gift event, then the chest signal
 * for that wave's chest, in that order.
 */
using strange.extensions.mediation.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Battle.UIMediator
{
	/// <summary>
	/// The reward of a won battle: the chest of the wave won, given when the player goes on to
	/// the bonus gift spin.
	/// </summary>
	public class BattleRewardPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public BattleWinPopup view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IBattleController battleController { get; set; }

		[Inject]
		public OpenChestSignal openChestSignal { get; set; }

		public override void OnRegister()
		{
			ServiceLocator.Set(view);
			popupController.PopupDict.Add(GamePopup.BattleReward, this);
			view.openLuckySpinBtn.OnClick += OnOpenLuckySpinClick;
		}

		void OnOpenLuckySpinClick()
		{
			dispatcher.Dispatch(GameEvent.OnBattleRewardFinish);
			dispatcher.Dispatch(GameEvent.OpenBattleBonusGift);
			openChestSignal.Dispatch(battleController.WaveData.chestType, false);
			// A won-battle count of exactly one fires the first-time chest event; any later win
			// skips it.
			if (playerData.Detail.totalOfWinningBattle == 1)
			{
				dispatcher.Dispatch(GameEvent.FirstTimeOpenChestFromBattle);
			}
		}

		public GamePopup Name
		{
			get { return GamePopup.BattleReward; }
		}

		public void Open()
		{
			// The label shows the name of the chest type's enum value.
			view.lbChest.text = battleController.WaveData.chestType.ToString();
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
