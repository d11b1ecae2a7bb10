/*
 * Drives the room tower HUD. On registration it subscribes handlers to game events, publishes
 * itself through ServiceLocator, starts an ambient sound loop and caches the layout and the
 * scene's RoomPool manager. Most handlers walk roomViewModelCollection, skip entries with no view,
 * and switch each room's UI by whether its model is unlocked and whether its unlock condition
 * needs blueprints. Unlocking a room grows the scroll area and slides a pooled room view into
 * place with DOTween tweens. The moving-on flow runs start, then survivor transfer into the car,
 * then finish or discard, sharing totalSurvivor, unlockedRooms, windTreeSFX and
 * ScrollConstraintPoint.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using DG.Tweening;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class RoomHUDMediator : EventMediator
	{
		[Inject]
		public RoomHUDView view { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IGlobalGameState globalState { get; set; }

		[Inject]
		public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }

		private Object roomPrefab;

		/// <summary>
		/// Parent that newly unlocked room views are attached to in OnUnlockedRoom. It is found by
		/// a scene search rather than injected.
		/// </summary>
		private RoomHUDView HUDView;

		private Object smallBluePrint;

		/// <summary>
		/// Y that the scroll content moves to when moving on starts, and after data load once the
		/// 9th room is unlocked. It grows by 13 per unlock below ID 15 and is reset to 3.5 when
		/// moving on finishes.
		/// </summary>
		public float ScrollConstraintPoint = 104.4f;

		private RoomPoolManager roomPool;

		/// <summary>
		/// Pool the random room sound draws from. It is rebuilt on data load from index 9 onward,
		/// extended by AddUnlockedRoom and cleared when moving on starts.
		/// </summary>
		public List<IRoomData> unlockedRooms = new List<IRoomData>();

		private tk2dUILayout roomLayout;

		/// <summary>
		/// Source returned by the wind effect at moving-on start and stopped at finish. The null
		/// check covers a finish with no prior start.
		/// </summary>
		private AudioSource windTreeSFX;

		/// <summary>
		/// Survivor animation objects moved into the car. Only OnMovingOnStart creates the list, so
		/// PutSurvivorIntoCar needs that to have run first.
		/// </summary>
		public List<GameObject> totalSurvivor;

		/// <summary>
		/// Set when a shop or blueprint popup hides room FX, and read on popup close.
		/// </summary>
		private bool isHidingFX;

		public override void OnRegister()
		{
			roomPrefab = Resources.Load(ResourceConfig.RoomTemplate);
			HUDView = FindObjectOfType<RoomHUDView>();
			smallBluePrint = Resources.Load(ResourceConfig.SmallBluePrint3);
			dispatcher.AddListener(GameEvent.InGamePopupOpen, InGamePopupOpen);
			dispatcher.AddListener(GameEvent.InGamePopupClose, InGamePopupClose);
			dispatcher.AddListener(GameEvent.GatherSurvivor, OnGatherSurvivor);
			dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);
			dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
			dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);
			dispatcher.AddListener(GameEvent.RoomUILevelUpState, OnLevelUpState);
			dispatcher.AddListener(GameEvent.RoomUINormalState, OnNormalState);
			dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
			dispatcher.AddListener(GameEvent.RoomUIAddFriendState, OnAddFriendState);
			dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
			dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
			dispatcher.AddListener(GameEvent.UnlockRoomSuccess, OnUnlockedRoom);
			dispatcher.AddListener(GameEvent.DisableUnlockRoom, onDisableUnlockRoom);
			dispatcher.AddListener(GameEvent.EnableUnlockRoom, onEnableUnlockRoom);
			dispatcher.AddListener(GameEvent.OnChangeRevenuerate, OnChangeRevenueRate);
			// Lets other code reach this mediator through ServiceLocator.Get<RoomHUDMediator>(),
			// as the moving-on tween below does.
			ServiceLocator.Set(this);
			// The loop never ends on its own and runs as long as this behaviour keeps running
			// coroutines.
			StartCoroutine(RandomSound());
			roomLayout = view.RoomScrollView.gameObject.GetComponent<tk2dUILayout>();
			// Needs a scene object named RoomPool that carries a RoomPoolManager, or this throws.
			roomPool = GameObject.Find("RoomPool").GetComponent<RoomPoolManager>();
		}

		private void OnBtnRoofTopClick()
		{
			// The blueprint popup never opens during the CoffeTime state.
			if (ServiceLocator.Get<SignalManager>().gameState.currentState == GameState.CoffeTime)
			{
				return;
			}
			// Opens only past 8 unlocked rooms or with any toolbox. For example,
			// maxTotalRoomUnlock 8 with no toolboxes does nothing.
			if (playerData.Detail.maxTotalRoomUnlock > 8 || playerData.Detail.toolbox > 0 || playerData.Detail.uniqueToolBox > 0)
			{
				popupController.Open(GamePopup.TotalBluePrint);
			}
		}

		private void OnScrollRoomHud(tk2dUIScrollableArea obj)
		{
		}

		/// <summary>
		/// Each room view re-reads its own model to refresh its revenue display.
		/// </summary>
		private void OnChangeRevenueRate()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					roomViewModelCollection[i].view.OnChangeRevenueRate(roomViewModelCollection[i].model);
				}
			}
		}

		/// <summary>
		/// Unlocked rooms return to NormalState. Locked rooms hide the blueprint prompt if they
		/// need blueprints, and otherwise hide the build-floor prompt.
		/// </summary>
		private void onDisableUnlockRoom()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						roomViewModelCollection[i].view.SetState(RoomState.NormalState);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[i].view.bluePrintState.SetActive(false);
					}
					else
					{
						roomViewModelCollection[i].view.buildFloorState.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Shows the prompts that onDisableUnlockRoom hides. A negative BlueprintNumber matches no
		/// branch, so that prompt stays as it was.
		/// </summary>
		private void onEnableUnlockRoom()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						roomViewModelCollection[i].view.SetState(RoomState.NormalState);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[i].view.bluePrintState.SetActive(true);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
					{
						roomViewModelCollection[i].view.buildFloorState.SetActive(true);
					}
				}
			}
		}

		private void OnChangeGameState(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
		{
			// The payload must carry a GameState, or the cast throws.
			GameState gameState = (GameState)payLoad.data;
			// The friend list is visible only in the LevelUp state.
			view.friendList.SetActive(gameState == GameState.LevelUp);
			// The Normal state restores the blueprint button,
			// refreshes revenue and returns rooms to normal. Any other state hides every unlock
			// prompt.
			if (gameState == GameState.Normal)
			{
				view.btnBluePrintInfo.gameObject.SetActive(true);
				for (int i = 0; i < roomViewModelCollection.Count; i++)
				{
					if (!(roomViewModelCollection[i].view == null))
					{
						roomViewModelCollection[i].view.OnChangeRevenueRate(roomViewModelCollection[i].model);
					}
				}
				// This can still return early if the signal manager's state is MovingOnStart.
				OnNormalState();
				return;
			}
			view.btnBluePrintInfo.gameObject.SetActive(false);
			// These branches test only BlueprintNumber, so unlocked rooms also have one of their
			// prompt objects hidden.
			for (int j = 0; j < roomViewModelCollection.Count; j++)
			{
				if (!(roomViewModelCollection[j].view == null))
				{
					if (roomViewModelCollection[j].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[j].view.bluePrintState.SetActive(false);
					}
					else
					{
						roomViewModelCollection[j].view.buildFloorState.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Uses playerData.Detail.totalRoomIDUnlocked both as the new room's ID and as its index in
		/// the collection.
		/// </summary>
		private void OnUnlockedRoom()
		{
			// Each unlock below ID 15 lengthens the content and shifts the scroll and main object
			// by the same 13. For example, three unlocks add 39 to ContentLength and to
			// ScrollConstraintPoint.
			if (playerData.Detail.totalRoomIDUnlocked < 15)
			{
				view.RoomScrollView.ContentLength += 13f;
				ScrollConstraintPoint += 13f;
				view.scrollContent.localPosition += new Vector3(0f, 13f, 0f);
				view.MainObject.localPosition -= Vector3.up * 13f;
			}
			// Runs only after at least one finished moving-on, before the 9th-room flag is set,
			// and when the unlocked ID is 1. Find returns null and .view throws if no model has
			// that ID.
			if (playerData.OtherInfo.LifeTimeMovingOnFinished > 0 && !playerData.OtherInfo.FirstTimeUnlocked9thRoom && playerData.Detail.totalRoomIDUnlocked == 1)
			{
				RoomView unlockedView = roomViewModelCollection.Find((RoomViewModel e) => e.model.Info.ID == playerData.Detail.totalRoomIDUnlocked).view;
				IRoomData model = roomViewModelCollection.Find((RoomViewModel e) => e.model.Info.ID == playerData.Detail.totalRoomIDUnlocked).model;
				unlockedView.GenerateSmallBluePrintPart(model);
				unlockedView.ResetSmallBluePrint();
				unlockedView.GetComponent<RoomMediator>().SetupSmallBluePrintClickEvent();
			}
			RoomView roomView = null;
			if (playerData.Detail.totalRoomIDUnlocked < 15)
			{
				// Pulls the pooled view for this ID and re-registers its mediator when moving on
				// was used this session.
				roomView = ServiceLocator.Get<RoomPoolManager>().GetRoomByID(playerData.Detail.totalRoomIDUnlocked);
				roomView.gameObject.SetActive(true);
				roomView.enabled = true;
				if (ServiceLocator.Get<SignalManager>().IsUsedMovingOnInThisSession && roomView.roomMediator != null)
				{
					roomView.roomMediator.ReCallRegister();
				}
				roomView.RoomID = playerData.Detail.totalRoomIDUnlocked;
				roomView.transform.SetParent(HUDView.transform);
				// Rooms stack 13.8 apart. ID 3 starts at y 27.6 and the tween below lifts it to
				// 41.4.
				roomView.transform.localPosition = new Vector3(0f, 13.8f * (playerData.Detail.totalRoomIDUnlocked - 1), 0f);
				roomView.name = "RoomID_" + playerData.Detail.totalRoomIDUnlocked;
				// The collection is indexed by room ID, so the entry at index N must be room N.
				roomViewModelCollection[playerData.Detail.totalRoomIDUnlocked].view = roomView;
				roomViewModelCollection[playerData.Detail.totalRoomIDUnlocked].view.roomSprite.SetSprite("floor_notReady");
				// Depth drops by 9 while the room slides. The tween's completion raises it back
				// and drops the FX depth instead.
				GameUtils.AdjustDepth(roomView.transform, -9);
			}
			if (playerData.Detail.totalRoomIDUnlocked == 9)
			{
				view.instruction.DoFadeIncludeChildren(0f, 0.4f, 0f);
			}
			// Top moves to (ID + 1) × 13.8, with ID 15 counted as 14. ID 5 gives 82.8, and both 14
			// and 15 give 207.
			view.Top.DOLocalMoveY((((playerData.Detail.totalRoomIDUnlocked == 15) ? 14 : playerData.Detail.totalRoomIDUnlocked) + 1) * 13.8f, 0.6f).SetEase(Ease.OutBack, 0.1f, 0.2f);
			// From ID 15 on no view is placed, so only Top moves.
			if (!(roomView != null))
			{
				return;
			}
			roomView.transform.DOLocalMoveY(roomView.transform.localPosition.y + 13.8f, 0.6f).SetEase(Ease.OutBack, 0.1f, 0.1f)
				.OnComplete(delegate
				{
					GameUtils.AdjustDepth(roomView.transform, 9);
					GameUtils.AdjustDepth(roomView.GetComponent<RoomView>().roomFx.transform, -9);
				})
				.SetAutoKill(true);
		}

		/// <summary>
		/// Builds small blueprint parts for rooms 1 to 9. It runs through the signal listener added
		/// in OnLoadDataSuccess, and each of those IDs must have a model with a view.
		/// </summary>
		private void OnFirstUnlocked9thRoom()
		{
			for (int i = 1; i <= 9; i++)
			{
				RoomView view = roomViewModelCollection.Find((RoomViewModel e) => e.model.Info.ID == i).view;
				IRoomData model = roomViewModelCollection.Find((RoomViewModel e) => e.model.Info.ID == i).model;
				view.GenerateSmallBluePrintPart(model);
				view.ResetSmallBluePrint();
				view.GetComponent<RoomMediator>().SetupSmallBluePrintClickEvent();
			}
		}

		/// <summary>
		/// Every room that has a view must also have a roomMediator here.
		/// </summary>
		private void OnUpdateGas()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (roomViewModelCollection[i].view != null)
				{
					roomViewModelCollection[i].view.roomMediator.OnUpdateGas();
				}
			}
		}

		/// <summary>
		/// Every 10 seconds it plays "Room_" plus the ID of a random unlocked room. It skips the
		/// sound while a popup is open or the pool is empty. With 3 rooms, the index is 0, 1 or 2.
		/// </summary>
		private IEnumerator RandomSound()
		{
			while (true)
			{
				yield return new WaitForSeconds(10f);
				if (unlockedRooms.Count <= 0)
				{
					continue;
				}
				int index = Random.Range(0, unlockedRooms.Count);
				if (popupController.currentPopup == null)
				{
					ServiceLocator.Get<ISoundEngine>().PlaySFX("Room_" + unlockedRooms[index].Info.ID, false, 1f);
				}
			}
		}

		/// <summary>
		/// Unlocked rooms switch to FacebookState, and locked rooms hide their prompts.
		/// </summary>
		private void OnAddFriendState()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						roomViewModelCollection[i].view.SetState(RoomState.FacebookState);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[i].view.bluePrintState.SetActive(false);
					}
					else
					{
						roomViewModelCollection[i].view.buildFloorState.SetActive(false);
					}
				}
			}
		}

		private void OnNormalState()
		{
			// Does nothing while moving on is starting, so room prompts stay as the moving-on flow
			// set them.
			if (ServiceLocator.Get<SignalManager>().gameState.currentState == GameState.MovingOnStart)
			{
				return;
			}
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						roomViewModelCollection[i].view.SetState(RoomState.NormalState);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[i].view.bluePrintState.SetActive(true);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
					{
						roomViewModelCollection[i].view.buildFloorState.SetActive(true);
					}
				}
			}
		}

		/// <summary>
		/// Unlocked rooms switch to LevelUpState, and locked rooms hide their prompts.
		/// </summary>
		private void OnLevelUpState()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						roomViewModelCollection[i].view.SetState(RoomState.LevelUpState);
					}
					else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
					{
						roomViewModelCollection[i].view.bluePrintState.SetActive(false);
					}
					else
					{
						roomViewModelCollection[i].view.buildFloorState.SetActive(false);
					}
				}
			}
		}

		private void OnLoadDataSuccess()
		{
			// The roof-top button gets its handler only once data has loaded.
			view.btnRoofTop.OnClick += OnBtnRoofTopClick;
			unlockedRooms = new List<IRoomData>();
			// Indices 0 to 8 are skipped. Only the first locked room that needs blueprints gets
			// BluePrintState: if rooms 10 and 11 both qualify, only 10 shows it.
			for (int i = 9; i < roomViewModelCollection.Count; i++)
			{
				if (roomViewModelCollection[i].view == null)
				{
					continue;
				}
				if (!roomViewModelCollection[i].model.IsUnlocked && roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
				{
					roomViewModelCollection[i].view.SetState(RoomState.BluePrintState);
					break;
				}
			}
			// Only unlocked rooms from index 9 onward join the sound pool.
			for (int j = 9; j < roomViewModelCollection.Count; j++)
			{
				if (!(roomViewModelCollection[j].view == null) && roomViewModelCollection[j].model.IsUnlocked)
				{
					unlockedRooms.Add(roomViewModelCollection[j].model);
				}
			}
			firstUnlocked9thRoomSignal.AddListener(OnFirstUnlocked9thRoom);
			if (!playerData.OtherInfo.IsUnlocked9thRoom)
			{
				return;
			}
			// Once the 9th room is unlocked, the content snaps straight to ScrollConstraintPoint.
			view.scrollContent.localPosition = new Vector3(view.scrollContent.localPosition.x, ScrollConstraintPoint, 0f);
		}

		/// <summary>
		/// Appends without a duplicate check, so a room added twice is picked twice as often for
		/// sounds.
		/// </summary>
		public void AddUnlockedRoom(IRoomData data)
		{
			unlockedRooms.Add(data);
		}

		/// <summary>
		/// Empties the car. Unlocked rooms return to normal with their survivor scaled back to 0.62
		/// and reparented. Locked rooms go back to their blueprint or build-floor state.
		/// </summary>
		private void OnMovingOnDiscard()
		{
			ServiceLocator.Get<RestartMovingOnElementView>().carIcon.SetSprite(IconName.CarEmpty);
			ServiceLocator.Get<RestartMovingOnElementView>().wheelEffect.SetActive(false);
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (roomViewModelCollection[i].view == null)
				{
					continue;
				}
				if (roomViewModelCollection[i].model.IsUnlocked)
				{
					roomViewModelCollection[i].view.SetState(RoomState.NormalState);
					tk2dSpriteAnimator survivorAnimation = roomViewModelCollection[i].view.normalUI.survivorAnimation;
					survivorAnimation.Sprite.DOScale(Vector3.one * 0.62f, 0.6f).SetEase(Ease.OutBack);
					survivorAnimation.transform.SetParent(roomViewModelCollection[i].view.survivorOriginalParent);
				}
				else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
				{
					roomViewModelCollection[i].view.SetState(RoomState.BluePrintState);
				}
				else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
				{
					roomViewModelCollection[i].view.SetState(RoomState.BuildFloorState);
				}
			}
		}

		/// <summary>
		/// Restores music and buttons, stops the parallax, fades the instruction back in, and
		/// resets the scroll layout to fixed values whatever the room count.
		/// </summary>
		private void OnMovingOnFinished()
		{
			if (windTreeSFX != null)
			{
				windTreeSFX.Stop();
			}
			ServiceLocator.Get<ISoundEngine>().CrossInMusic(2f);
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			ServiceLocator.Get<ParalaxScrollManager>().DoStop();
			view.instruction.gameObject.SetActive(true);
			view.instruction.DoFadeIncludeChildren(1f, 0.4f, 0f);
			view.blueprintInfo.gameObject.SetActive(false);
			view.RoomScrollView.allowSwipeScrolling = true;
			view.MainObject.localPosition = Vector3.up * 101f;
			view.RoomScrollView.ContentLength = 35f;
			ScrollConstraintPoint = 3.5f;
			view.RoomScrollView.contentContainer.transform.localPosition = new Vector3(18.37f, 3.5f, 0f);
		}

		/// <summary>
		/// Every room with a view has its events released and FX turned off. Rooms whose survivor
		/// is showing are marked gathered, and the survivor moves under the car icon, shrinks to
		/// half and drifts to a random spot.
		/// </summary>
		public void PutSurvivorIntoCar()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				IRoomData model = roomViewModelCollection[i].model;
				RoomView view = roomViewModelCollection[i].view;
				if (view == null)
				{
					continue;
				}
				view.roomMediator.ReleaseAllEvent();
				view.roomFx.SetActive(false);
				tk2dSpriteAnimator survivorAnimation = view.normalUI.survivorAnimation;
				if (survivorAnimation.gameObject.activeSelf)
				{
					model.IsGathered = true;
					tk2dSprite carIcon = ServiceLocator.Get<RestartMovingOnElementView>().carIcon;
					survivorAnimation.transform.SetParent(carIcon.transform);
					totalSurvivor.Add(survivorAnimation.gameObject);
					survivorAnimation.Sprite.DOScale(Vector3.one / 2f, 0.6f).SetEase(Ease.InBack);
					survivorAnimation.transform.DOLocalMove(new Vector3(Random.Range(3.5f, 8f), Random.Range(0.8f, -2f), 0f), 1f);
				}
			}
		}

		/// <summary>
		/// Resets the survivor and sound lists, swaps music for wind, fills the car, animates the
		/// survivor gain rounded by RoundSmall(200), and activates the pooled rooms. It then chains
		/// tweens: scroll to ScrollConstraintPoint, start driving and parallax, slide the HUD out
		/// and back, and re-enable scrolling.
		/// </summary>
		private void OnMovingOnStart()
		{
			totalSurvivor = new List<GameObject>();
			unlockedRooms.Clear();
			ServiceLocator.Get<ISoundEngine>().CrossOutMusic(2f);
			windTreeSFX = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WindSFX);
			view.RoomScrollView.allowSwipeScrolling = false;
			ServiceLocator.Get<RestartMovingOnElementView>().carIcon.SetSprite(IconName.CarFull);
			ServiceLocator.Get<RestartMovingOnElementView>().wheelEffect.SetActive(true);
			BigDouble survivorGain = ZombieMath.NumberOfSurvivorCanBeCollected(playerData).RoundSmall(200);
			ServiceLocator.Get<RestartMovingOnElementView>().DoIncreaseSurvivorNumberIE(survivorGain);
			ActiveAllRoom();
			ServiceLocator.Get<RestartMovingOnElementView>().PreStartMoving();
			view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ScrollConstraintPoint, 2f).SetEase(Ease.OutExpo).OnStepComplete(delegate
			{
				view.instruction.gameObject.SetActive(false);
				ServiceLocator.Get<RestartMovingOnElementView>().StartMoving();
				ServiceLocator.Get<ParalaxScrollManager>().DoStart();
				view.transform.DOLocalMoveX(80f, 1.8f).SetEase(Ease.InSine).OnStepComplete(delegate
				{
					// After the slide to x 80, subtracting 160 leaves it at −80, so the return
					// tween comes in from the other side.
					view.transform.localPosition -= Vector3.right * 160f;
					view.Top.transform.localPosition = new Vector3(20.37f, 13.8f, 0f);
					view.transform.DOLocalMoveX(0f, 1.86f).SetEase(Ease.InSine).SetDelay(4f)
						.OnComplete(delegate
						{
							ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
						});
					// The rooms placed above the first, as CreateRoomCommand places them: one more
					// than are unlocked.
					for (int j = 1; j <= playerData.Detail.totalRoomIDUnlocked && j < roomViewModelCollection.Count; j++)
					{
						// Each room shifts 80 left. Every index in this range needs a non-null
						// view.
						roomViewModelCollection[j].view.transform.localPosition -= Vector3.right * 80f;
					}
				});
			});
		}

		/// <summary>
		/// Activates the first totalRoomIDUnlocked pool entries. For example, 4 activates indices 0
		/// to 3, so the pool must hold at least that many.
		/// </summary>
		public void ActiveAllRoom()
		{
			for (int i = 0; i < playerData.Detail.totalRoomIDUnlocked; i++)
			{
				if (!roomPool.roomPools[i].gameObject.activeSelf)
				{
					roomPool.roomPools[i].gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Affects only unlocked rooms that auto-collect production.
		/// </summary>
		public void ShowAllSurvivor(bool isShowed)
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null) && roomViewModelCollection[i].model.IsUnlocked && roomViewModelCollection[i].model.AutoCollectProduction)
				{
					roomViewModelCollection[i].view.normalUI.survivorAnimation.gameObject.SetActive(isShowed);
				}
			}
		}

		/// <summary>
		/// Passes false when the upgrade is affordable and below ROOM_MAX_LEVEL, and true
		/// otherwise. For example, a price of 50 with 40 gas passes true.
		/// </summary>
		public void ActiveLevelUpState()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					if (roomViewModelCollection[i].model.IsUnlocked)
					{
						if (roomViewModelCollection[i].model.NextUpgradePrice <= playerData.Detail.gas && roomViewModelCollection[i].model.Level < RoomView.ROOM_MAX_LEVEL)
						{
							roomViewModelCollection[i].view.ActiveLevelUpAction(false);
						}
						else
						{
							roomViewModelCollection[i].view.ActiveLevelUpAction(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes false to every unlocked room that has a view.
		/// </summary>
		public void DisableLevelUpState()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null) && roomViewModelCollection[i].model.IsUnlocked)
				{
					roomViewModelCollection[i].view.ActiveLevelUpAction(false);
				}
			}
		}

		public void ShowAllSurvivor()
		{
		}

		/// <summary>
		/// Hides every state on every room that has a view.
		/// </summary>
		private void OnGatherSurvivor()
		{
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null))
				{
					roomViewModelCollection[i].view.HideAllState();
				}
			}
		}

		/// <summary>
		/// A popup must be current when this event fires, or reading its Name throws.
		/// </summary>
		private void InGamePopupOpen()
		{
			view.RoomScrollView.enabled = false;
			// Only the shop or the blueprint system hides room FX. Other popups just
			// stop scrolling.
			if (popupController.currentPopup.Name != GamePopup.Shop && popupController.currentPopup.Name != GamePopup.BluePrintSystem)
			{
				return;
			}
			isHidingFX = true;
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				if (!(roomViewModelCollection[i].view == null) && roomViewModelCollection[i].model.IsUnlocked && !(roomViewModelCollection[i].view.roomFx == null))
				{
					roomViewModelCollection[i].view.roomFx.SetActive(false);
				}
			}
		}

		private void InGamePopupClose()
		{
			// Scrolling comes back on every close, whichever popup it was.
			view.RoomScrollView.enabled = true;
			if (!isHidingFX)
			{
				return;
			}
			for (int i = 0; i < roomViewModelCollection.Count; i++)
			{
				// FX come back only in the Normal state. isHidingFX is never cleared, so
				// later closes also try to restore them.
				if (!(roomViewModelCollection[i].view == null) && roomViewModelCollection[i].model.IsUnlocked && !(roomViewModelCollection[i].view.roomFx == null) && globalState.currentState == GameState.Normal)
				{
					roomViewModelCollection[i].view.roomFx.SetActive(true);
				}
			}
		}
	}
}
