/*
 * Drives a room info popup that shows a grid of room level-up achievements and a pantry panel with
 * the current room's bonuses, which the player swipes between unlocked rooms. The grid is built
 * once when data finishes loading. SetAchievement marks each item unlocked by comparing the room
 * level with its key. Two pantry panels are kept and swapped on every swipe, so one slides out as
 * the other slides in. The swipe listener and the hidden room HUD last from enable until Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
	public class RoomInforMediator : EventMediator, IPopupView
	{
		[Inject]
		public RoomInforView view {set;get;}
	
		[Inject]
		public IPopupController popupController { set; get; }

		[Inject]
		public RoomLevelUpAchievementConfig RoomAchievement{ set; get; }

		[Inject]
		public RoomViewModelCollection roomViewModelCollection{ set; get; }

		[Inject]
		public IPlayerData playerData{ set; get; }

		private GameObject itemTemplate;
		private GameObject roomHUDView;
		private Vector2 START_POSITION = new Vector2 (0, -11.35f);
		private float VSPACE = 17.5f;
		private float HSPACE = 21.5f; 
		private Vector3 pantryPos;
		private float screenWith;
		public List<RoomAchievementItemView> achievementItem = new List<RoomAchievementItemView> ();

		public override void OnRegister ()
		{
			popupController.PopupDict.Add (GamePopup.RoomInfo, this);
			view.btnBack.OnClick += OnBackButtonClick;
			roomHUDView = GameObject.Find ("RoomHUDView");
			itemTemplate = Resources.Load<GameObject> (ResourceConfig.ItemRoomAchievementTemplate);
			dispatcher.AddListener (GameEvent.LoadDataSuccess, OnLoadDataSuccess);
		}

		void Start(){
			CreateNextPantry ();
		}

		/// <summary>
		/// Clones the pantry one screen width to the right to act as the incoming panel.
		/// SwipeListener.screenWith must already be set when Start runs.
		/// </summary>
		private void CreateNextPantry(){
			pantryPos = view.pantry.transform.position;
			screenWith = SwipeListener.screenWith;
			GameObject next = GameObject.Instantiate (view.pantry.gameObject) as GameObject;
			next.transform.parent = this.transform;
			next.transform.localScale = Vector3.one;
			next.transform.position = pantryPos + new Vector3 (screenWith, 0, 0);
			view.nextPantry = next.GetComponent<RoomInfoPantryView> ();
		}

		/// <summary>
		/// The payload must be a float, and a positive value moves to the next room. The slide and
		/// the panel swap happen before the guard, so SetAchievement writes into the panel that
		/// just slid in. Adding unlockedNo keeps backward steps from going negative. With 5 rooms
		/// unlocked, forward from 4 gives (4+1+5)%5 = 0 and backward from 0 gives 4.
		/// </summary>
		private void OnSwipe(IEvent payload){
			float direction = (float)payload.data;
			SwipeRoomEffect (direction > 0f);
			int index = RoomView.currentRoomView.RoomID;
			int unlockedNo = playerData.Detail.totalRoomIDUnlocked;
			RoomInfoPantryView temp = view.pantry;
			view.pantry = view.nextPantry;
			view.nextPantry = temp;

			index = (index + (direction > 0f ? 1 : -1) + unlockedNo) % unlockedNo;
			if (index < 0 || roomViewModelCollection[index].view == null) {
				return;
			}
			RoomView.currentRoomView = roomViewModelCollection[index].view;
			SetAchievement ();
		}

		/// <summary>
		/// The incoming panel starts a screen width away on the side it enters from, and the
		/// outgoing panel leaves to the opposite side. World x = 0 is the resting position.
		/// </summary>
		private void SwipeRoomEffect(bool moveLeft){
			view.pantry.transform.DOKill();
			view.nextPantry.transform.DOKill ();
			Vector3 backGroundPos = view.nextPantry.transform.position;
			float moveX = moveLeft ? screenWith : -screenWith;
			view.nextPantry.transform.position = new Vector3 (moveX, backGroundPos.y, backGroundPos.z);
			view.pantry.transform.DOMoveX (-moveX, 0.33f).SetEase (DG.Tweening.Ease.OutBack);
			view.nextPantry.transform.DOMoveX (0f, 0.33f).SetEase (DG.Tweening.Ease.OutBack);
		}

		/// <summary>
		/// VSPACE steps across columns and HSPACE steps down rows, and START_POSITION.x centres the
		/// grid. With 4 columns it is -26.25, so items sit at -26.25, -8.75, 8.75 and 26.25. With
		/// 10 entries there are (9)/4+1 = 3 rows, giving a content length of 44. The item order
		/// follows the dictionary enumeration, and SetAchievement relies on the same order.
		/// </summary>
		private void GenerateRoomAchivement(int cell){
			int index = 0;
			START_POSITION.x= -1f*(cell-1)/2f*VSPACE;
			int row = (RoomAchievement.SingleRoom.Count-1)/cell+1;
			view.scrollableArea.ContentLength =  44 +(row-3)*22;
			foreach (KeyValuePair<int,IRoomLeveUpAchievement> entry in RoomAchievement.SingleRoom)
			{
				GameObject Item = GameObject.Instantiate (view.itemTemplate) as GameObject;
				Item.transform.parent = view.content.transform;
				Item.transform.localPosition = START_POSITION+new Vector2((index%cell)*VSPACE,-(index/cell)*HSPACE);
				Item.GetComponent<RoomAchievementItemView> ().data = entry.Value;
				achievementItem.Add (Item.GetComponent<RoomAchievementItemView> ());
				Item.GetComponent<RoomAchievementItemView> ().Init ();
				index++;
			}
		}

		/// <summary>
		/// Turns a bonus fraction into a percentage by multiplying by 100 and formatting through
		/// ZombieMath before appending "%".
		/// </summary>
		private string ConvertBonus(double bonus){
			
			return ZombieMath.ConvertToWackyString (new Big.BigDouble (bonus * 100), 2) + "%";
		}

		/// <summary>
		/// achievementItem must already hold one item per entry, built in the same enumeration
		/// order by GenerateRoomAchivement, because it is indexed by position. The background
		/// sprite uses a two-digit ID, so room 3 gives floor_03.
		/// </summary>
		private void SetAchievement(){
			IRoomData roomData = RoomView.currentRoomView.roomModel;
			view.pantry.lbRoomInfo.text = string.Format (ScriptLocalization.Get ("TID_ROOM_INFO_INFO"),roomData.Level,ConvertBonus (roomData.ProfitBonus));
			view.pantry.lbSpeedBonus.text = ConvertBonus (roomData.LoadingTimeBonus);
			view.pantry.lbDameBonus.text = ConvertBonus (roomData.AtkDmgBonus);
			view.pantry.lbFireRateBonus.text = ConvertBonus (roomData.AtkSpeedBonus);
			view.pantry.lbRoomName.text = ScriptLocalization.Get (RoomView.currentRoomView.roomModel.Info.DisplayName);
			view.pantry.roomBackGround.SetSprite(("floor_"+roomData.ID.ToString("00")));
			int i = 0;
			int unlockedCount = 0;
			foreach (KeyValuePair<int,IRoomLeveUpAchievement> entry in RoomAchievement.SingleRoom)
			{
				achievementItem [i].UnlockAchiment (RoomView.currentRoomView.roomModel.Level >= entry.Key);
				if (RoomView.currentRoomView.roomModel.Level >= entry.Key) {
					unlockedCount++;
				}
				i++;
			}
			view.lbAchievementHeader.text = string.Format (ScriptLocalization.Get ("TID_ROOM_INFO_ACHIEVEMENT_HEADER"),unlockedCount,RoomAchievement.SingleRoom.Count);
		}

		void OnEnable(){
			dispatcher.AddListener (VellaDor.Zombie.Common.GameEvent.OnSwipe	, OnSwipe);
			roomHUDView.SetActive (false);
		}

		private void OnLoadDataSuccess(){
			// An aspect ratio above 0.68 gives 4 columns, otherwise 3.
			GenerateRoomAchivement (Camera.main.aspect>0.68f?4:3);
		}

		public void OnBackButtonClick()
		{
			popupController.CloseCurrentPopup(true);
		}

		public GamePopup Name { get{ return GamePopup.RoomInfo; } }

		public void Open ()
		{
			SetAchievement ();
			PopupController.OpenWithoutAnimate (transform);
		}
		public void Close (){
			roomHUDView.SetActive (true);
			dispatcher.RemoveListener (VellaDor.Zombie.Common.GameEvent.OnSwipe	, OnSwipe);
			PopupController.CloseWithAnimate(this.transform);
		}
	}
}
