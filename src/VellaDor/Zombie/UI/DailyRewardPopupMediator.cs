/*
 * Builds and shows a monthly daily-reward calendar of 24 items. One second after data loading
 * succeeds, Init loads the reward table, resets the claimed count when the last claim was in
 * another month, lays out the items and checks whether a new day has started since the last claim.
 * If so, the Wait coroutine on the shared routine runner waits for a free screen and opens the
 * popup. It then starts the time-left label, unfades the items still reachable this month and
 * plays today's reward effect before showing the close button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Database.Google;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using UnityEngine;
using TMPro;

namespace VellaDor.Zombie.UI
{
	public class DailyRewardPopupMediator : EventMediator, IPopupView
	{
		/// <summary>
		/// Despite their names, VSPACE is the horizontal step between columns and HSPACE the
		/// vertical step between rows (see the position formula in Init).
		/// </summary>
		private const float VSPACE = 12.25f;
		private const float HSPACE = 7.6f;
		private const int QUANTITY_OF_ITEM = 24;
		private Vector2 START_POSITION = new Vector2(-4.8f, 20.9f);
		private DailyRewardsRawData[] data;
		private List<UnityEngine.GameObject> itemList = new List<UnityEngine.GameObject>();

		// ---------------- Injection ----------------------
		[Inject]
		public DailyRewardPopupView view { get; set;}
		[Inject]
		public IPopupController popupController {get; set;}
		[Inject]
		public IGlobalGameState gameState{ get; set; }
		[Inject]
		public IPlayerData playerData{ get; set; }
		[Inject]
		public IRoutineRunner routine {get;set;}

		public override void OnRegister ()
		{
			// add DailyReward popup to popup dictionary
			popupController.PopupDict.Add(GamePopup.DailyReward, this);

			// close popup
			gameObject.SetActive (false);
			// Init is called by name through MonoBehaviour.Invoke one second after the event, so
			// renaming Init breaks this silently.
			dispatcher.AddListener (GameEvent.LoadDataSuccess, () => Invoke ("Init", 1f));

			// The close button stays hidden until Wait has finished presenting today's reward.
			view.btnClose.gameObject.SetActive(false);
		}

		private void LoadData()
		{
			data = Resources.Load <DailyRewards>("VellaDor.Database.Google.DailyRewards").dataArray;
		}

		private void Init()
		{
			// Until the tutorial is done, no items are built and no reward check runs.
			if (!ServiceLocator.Get<TutorialController>().IsDone)
				return;
			
			LoadData();
			var itemPrefab = Resources.Load<UnityEngine.GameObject>(ResourceConfig.DailyRewardItem);
			// lastTimeGetDailyReward holds ticks. A claim from a different month or year starts
			// the calendar over from item 0.
			var lastReward = new DateTime(playerData.Detail.lastTimeGetDailyReward);
			if (AlleyDateTime.NowTime().Month != lastReward.Month || AlleyDateTime.NowTime().Year != lastReward.Year)
				playerData.Detail.currentDailyReward = 0;
			for (var i = 0; i < QUANTITY_OF_ITEM; i++)
			{
				var go = MonoBehaviour.Instantiate(itemPrefab);	
				// Items in columns 2 and 3 (i % 4 is 2 or 3) get their fade and time-remain label
				// shifted left by the same offset.
				if (i % 4 > 1)
				{
					go.GetComponent<DailyRewardItemView>().impossibleFade.transform.localPosition -= new Vector3(0.64361f, 0, 0);
					go.GetComponent<DailyRewardItemView>().lbTimeRemain.transform.parent.localPosition -= new Vector3(0.64361f, 0, 0);
				}
				go.transform.parent = view.content.transform;
				// Items fill four columns and six rows. For i = 5: column 1 and row 1 (-5/4
				// truncates to -1), giving (-4.8 + 12.25, 20.9 - 7.6) = (7.45, 13.3).
				go.transform.localPosition = START_POSITION + new Vector2(i%4 * VSPACE, -i/4 * HSPACE);
				// The second argument is the item's offset from today's item, negative for earlier
				// ones. The third argument marks items already claimed.
				go.GetComponent<DailyRewardItemView>().Init(data[i], i - playerData.Detail.currentDailyReward, i < playerData.Detail.currentDailyReward);
				itemList.Add(go);
			}
			CheckIfCanGetReward();

		}

		private IEnumerator Wait()
		{
			var lastReward = new DateTime(playerData.Detail.lastTimeGetDailyReward);
			if (AlleyDateTime.NowTime().Month != lastReward.Month || AlleyDateTime.NowTime().Year != lastReward.Year)
				playerData.Detail.currentDailyReward = 0;
			var currentReward = playerData.Detail.currentDailyReward;
			yield return new WaitForSeconds(1f);
			// Opening waits until no popup is showing and the game is in its Normal state.
			while (ServiceLocator.Get<PopupController>().currentPopup != null || gameState.currentState != GameState.Normal){
				yield return null;
			}
			popupController.Open(this);
			var dayInMonth = DateTime.DaysInMonth(AlleyDateTime.NowTime().Year, AlleyDateTime.NowTime().Month);
			// dayLeft counts today. On day 30 of a 31-day month it is 2, and the label then shows
			// 1 full day beyond today.
			var dayLeft =  dayInMonth - AlleyDateTime.NowTime().Day + 1;
			StartCoroutine(TimeLeft(dayLeft - 1, view.lbTimeLeft));

			// Only items that can still be reached this month lose their fade. With currentReward
			// 3 and dayLeft 2, items 0 to 4 are unfaded.
			for (var i = 0; i < itemList.Count && i - currentReward < dayLeft; i++)
				itemList[i].GetComponent<DailyRewardItemView>().impossibleFade.SetActive(false);
			
			for (var i = 0; i < itemList.Count; i++)
				itemList[i].GetComponent<DailyRewardItemView>().ArrangeTimeRemain();
			
			// Once all 24 items are claimed, there is no today item to index, so only the close
			// button is shown.
			if (currentReward > 23)
			{
				view.btnClose.gameObject.SetActive(true);
				yield break;
			}
			DailyRewardItemView.gotReward = false;
			yield return new WaitForSeconds(0.5f);
			// play reward fx
			itemList[currentReward].GetComponent<DailyRewardItemView>().TodayReward();

			// Only diamond rewards get the fly-to-top-bar animation.
			switch (itemList[currentReward].GetComponent<DailyRewardItemView>().data.REWARDTYPE)
			{
			case DailyRewardType.Diamond:
				view.GetDiamond(itemList[currentReward].GetComponent<DailyRewardItemView>().icon.transform.position);
				break;
			}
			view.btnClose.gameObject.SetActive(true);
		}

		private IEnumerator TimeLeft(int dayLeft, TextMeshPro LbTimeLeft)
		{
			var time = GetTimeSpan();
			SetTimeLeft(time, dayLeft, LbTimeLeft);
			while (time.TotalSeconds > 0)
			{
				yield return new WaitForSeconds(1f);
				time = GetTimeSpan();
				SetTimeLeft(time, dayLeft, LbTimeLeft);
			}
		}

		private TimeSpan GetTimeSpan()
		{
			// Gives the seconds until midnight. At 18:30:00 this is 86400 - 66600 = 19800 seconds,
			// shown as 05H 30M 00S.
			return TimeSpan.FromSeconds(86400 - AlleyDateTime.NowTime().TimeOfDay.TotalSeconds);
		}

		private void SetTimeLeft(TimeSpan time, int dayLeft, TextMeshPro lbTimeLeft)
		{
			lbTimeLeft.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_POPUP_DAILY_REWARD_DAY_LEFT"), dayLeft + "day" + (dayLeft > 1 ? "s" : string.Empty) + " & " + time.Hours.ToString("00") + "H " + time.Minutes.ToString("00") + "M " + time.Seconds.ToString("00") + "S");
		}

		private void CheckIfCanGetReward()
		{
			// Compares whole day counts since tick zero, so a claim made earlier on the same
			// calendar day does not trigger the popup. The chest-shop tutorial step flag must also
			// be set.
			if (TimeSpan.FromTicks(playerData.Detail.lastTimeGetDailyReward).Days != TimeSpan.FromTicks(AlleyDateTime.NowTicks()).Days &&
				playerData.Tutorial.IsShowChestShopStep)
			{
				routine.StartCoroutine(Wait());
			}
		}

		public void Close ()
		{
			PopupController.CloseWithAnimate (this.transform);
			// The guard covers the case where all items are claimed and currentDailyReward equals
			// the item count.
			if (playerData.Detail.currentDailyReward < itemList.Count)
				itemList[playerData.Detail.currentDailyReward].GetComponent<DailyRewardItemView>().OnClosePopup();
		}

		public void Open ()
		{
			gameObject.SetActive (true);
			PopupController.OpenWithAnimate (this.transform);

		}

		public GamePopup Name{
			get{ return GamePopup.DailyReward; }
		}
	}
}
