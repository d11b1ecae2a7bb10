using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Database.Google;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Bonus gift spin after a won battle, opened by OpenBattleBonusGift. The first spin is free
	/// and must be used: while diamonCost is 0 the shared close button does nothing. Every later
	/// spin costs the lucky wheel price in diamonds.
	/// </summary>
	public class BattleBonusGiftPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public BattleBonusGiftPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		private const float SPIN_TIME = 2f;

		public bool isSpinning;

		/// <summary>
		/// Diamonds the next spin costs; 0 from the moment the popup opens until the free spin is
		/// used.
		/// </summary>
		public int diamonCost;

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
			popupController.PopupDict.Add(GamePopup.BattleBonusGift, this);
			view.btnDoSpin.OnClick += OnDoSpinClick;
			diamonCost = ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond;
			dispatcher.AddListener(GameEvent.OpenBattleBonusGift, () => popupController.Open(this));
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Ignored during a spin and when the player has fewer diamonds than the price.
		/// </summary>
		void OnDoSpinClick()
		{
			if (isSpinning || playerData.Detail.diamond < diamonCost)
			{
				return;
			}
			if (diamonCost > 0)
			{
				changeDiamondSignal.Dispatch(-diamonCost);
				dispatcher.Dispatch(GameEvent.LuckyWheelAfterBattleByDiamond, diamonCost);
			}
			StartCoroutine(Spin());
		}

		/// <summary>
		/// Picks the gift by the drop rates of the bonus gift sheet and reports it when the spin
		/// ends, with the gift type as the event's data.
		/// </summary>
		IEnumerator Spin()
		{
			isSpinning = true;
			dispatcher.Dispatch(GameEvent.DoSpinAfterBattle);
			BattleBonusRewardType reward = PickReward();
			yield return new WaitForSeconds(SPIN_TIME);
			isSpinning = false;
			diamonCost = ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond;
			ShowCost();
			dispatcher.Dispatch(GameEvent.OnGetBattleBonusGift, reward);
		}

		/// <summary>
		/// Each gift wins with its rate's share of the rates' total.
		/// </summary>
		BattleBonusRewardType PickReward()
		{
			Dictionary<BattleBonusRewardType, float> rates = ConfigReader.ReadBattleBonusGiftDropRate();
			float total = 0f;
			foreach (var rate in rates)
			{
				total += rate.Value;
			}
			float roll = Random.value * total;
			BattleBonusRewardType reward = default(BattleBonusRewardType);
			foreach (var rate in rates)
			{
				reward = rate.Key;
				roll -= rate.Value;
				if (roll < 0f)
				{
					break;
				}
			}
			return reward;
		}

		void ShowCost()
		{
			view.lbDiamondCost.text = diamonCost == 0 ? ScriptLocalization.Get("TID_TEXT_FREE") : diamonCost.ToString();
		}

		public GamePopup Name
		{
			get { return GamePopup.BattleBonusGift; }
		}

		public void Open()
		{
			diamonCost = 0;
			ShowCost();
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
