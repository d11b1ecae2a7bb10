/*
 * Runs the shop popup. It builds three horizontally scrolling rows of items priced in gas,
 * survivors and diamonds, a fixed set of chest views, and a settings tab for sound, notifications,
 * sign-in and cloud sync. Item data comes from TotalItemData after LoadDataSuccess:
 * OnLoadDataSuccess filters and orders it, creates the first views from a template, and hides the
 * shop object. Later rebuilds reuse those pooled views through GenerateItemBaseOnOriginal. The
 * gas, survivor and diamond rows each keep a working data list, a pool of views created so far,
 * the views currently shown, and the ID of the data in the last shown slot. Item enable states are
 * recomputed on enable and on the UpdateGas, UpdateSurvivor and UpdateDiamond events.
 */
using VellaDor.Big;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;
using I2.Loc;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace VellaDor.Zombie.UI {
	public class UIShopMediator : EventMediator, IPopupView {
		/// <summary>
		/// Maximum number of slots a row shows at once. Data entries past the tenth stay in the
		/// data list and move into view only as purchases free slots.
		/// </summary>
		private const int MAX_ITEM_COUNT = 10;
		/// <summary>
		/// Width per item used for a row's scroll content length: n items give 17.8 * n + 1, so 3
		/// items give 54.4. Slots themselves are placed 18 units apart.
		/// </summary>
		private const float LENGTH_ITEM = 17.8f;
		/// <summary>
		/// Extra room IDs past the highest unlocked one that IsAvaiableRoomwithMissingBluePrint
		/// still checks.
		/// </summary>
		private const int LOCKED_ROW = 1;
		/// <summary>
		/// Blueprint count that rooms with ID 9 or lower must reach in
		/// IsAvaiableRoomwithMissingBluePrint.
		/// </summary>
		private const int REQUIRE_TOTAL_BLUEPRINT = 3;

		/// <summary>
		/// Pools of every view created for a row. Views are only added, never destroyed, and
		/// GenerateItemBaseOnOriginal reuses them by index before instantiating more.
		/// </summary>
		private List<UIItemElementView> gasObjectOrginalCollection;
		private List<UIItemElementView> survivorObjectOrginalCollection;
		private List<UIItemElementView> diamondObjectOrginalCollection;
		private List<UIItemElementView> chestObjectOrginalCollection;

		/// <summary>
		/// Views now shown in the survivor row, in slot order. Each is a leading slice of the pool,
		/// and its count decides when the "bought everything" message appears.
		/// </summary>
		public List<UIItemElementView> survivorItemViewCollection;
		private ListItemData survivorItemDataCollection;

		public List<UIItemElementView> gasItemViewCollection;
		private ListItemData gasItemDataCollection;

		public List<UIItemElementView> diamondItemViewCollection;
		private ListItemData diamondItemDataCollection;
		public List<UIItemElementView> chestItemViewcollection;
		private ListItemData chestItemDataCollection;


		/// <summary>
		/// Tap upgrade tiers priced above the player's current tap bonus, sorted by ItemValue
		/// ascending. A purchase looks up the next tier here.
		/// </summary>
		private List<ItemData> tapItemDataCollection;
		/// <summary>
		/// Car upgrade tiers above the current distance bonus, sorted ascending like the tap tiers.
		/// </summary>
		private List<ItemData> carItemUpdateCollection;
		/// <summary>
		/// Toolbox diamond items kept aside so GenerateOnEnable can add them to the diamond list
		/// once the ninth room is unlocked.
		/// </summary>
		private List<ItemData> toolBoxDataCollection;
		/// <summary>
		/// Car upgrade entries kept aside so GenerateOnEnable can add them back after the player
		/// has moved on at least once.
		/// </summary>
		private List<ItemData> carDataCollection;
		/// <summary>
		/// The gas-priced one-box item. It is kept out of the gas list's sort and inserted at index
		/// 0 when it is offered.
		/// </summary>
		private ItemData oneToolBoxGas;

		private GameObject itemTemplate;
		/// <summary>
		/// ID of the data entry in the last visible slot of each row. ReArrangeItemWhenBuySuccess
		/// finds this entry in the data list to decide which entry fills the freed slot.
		/// </summary>
		private int lastGasItemID;
		private int lastDiamondItemID;
		private int lastSurvivorItemID;

		/// <summary>
		/// The "Content" children of the three scroll areas, found in OnRegister. OnEnable resets
		/// their positions so each row starts scrolled to its beginning.
		/// </summary>
		private Transform gasContent;
		private Transform survivorContent;
		private Transform diamondContent;

		/// <summary>
		/// Set by GenerateItem to the view of an affordable tap upgrade priced below 1. For car
		/// upgrades, it is the last affordable car upgrade view built.
		/// </summary>
		public UIItemElementView firstArmyFingerItem;
		public UIItemElementView firstCarItemUgrade;
		

		/// <summary>
		/// These properties are filled by dependency injection. The social service below is the
		/// binding named GooglePlay.
		/// </summary>
		[Inject]
		public UIShopView view {
			get;
			set;
		}

		[Inject]
		public BuyItemSignal buyItemSignal {
			get;
			set;
		}

		[Inject]
		public IPopupController popupController {
			get;
			set;
		}

		[Inject]
		public RoomViewModelCollection roomViewModel {
			get;
			set;
		}

		[Inject]
		public TotalItemData totalItemData {
			get;
			set;
		}

		[Inject]
		public IPlayerData playerModel {
			get;
			set;
		}

		[Inject]
		public OpenBluePrintBoxSignal openBluePrintBoxSignal {
			get;
			set;
		}

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal {
			get;
			set;
		}

		[Inject]
		public INotificationService notificationService {
			get;
			set;
		}

		[Inject]
		public IRoutineRunner routineRunner {
			get;
			set;
		}

		[Inject]
		public PlayerDataResponse playerDataResponse {
			get;
			set;
		}

		[Inject(SocialServiceProvider.GooglePlay)]
		public ISocialService gameSocialService {
			get;
			set;
		}


		/// <summary>
		/// Subscribes to shop tab changes and labels the sign-in button.
		/// </summary>
		private void Start() {

			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnTabChanged;
			view.settings.btnGameCenter.GetComponentInChildren<TMPro.TextMeshPro>().text = "Google Play Games";
		}

		/// <summary>
		/// An empty gas or survivor list shows the "bought everything" message on its tab. On the
		/// settings tab the sign-in and sync icons are refreshed.
		/// </summary>
		private void OnTabChanged(tk2dUIToggleButtonGroup obj) {
			// Hidden first, so a message left on from a previous tab does not stay visible on the
			// new one.
			view.buyAll.SetActive(false);
			if (obj.SelectedIndex == (int)ShopTabDefine.GasUpgrade) {
				if (gasItemViewCollection.Count == 0) {
					view.EnableBuyAllMess((int)ShopTabDefine.GasUpgrade);
				}
			}
			else if (obj.SelectedIndex == (int)ShopTabDefine.SurvivorUpgrade) {
				if (survivorItemViewCollection.Count == 0) {
					view.EnableBuyAllMess((int)ShopTabDefine.SurvivorUpgrade);
				}
			}
			else if (obj.SelectedIndex == (int)ShopTabDefine.Settings) {
				Debugger.Log("One ");
				if (!gameSocialService.IsLogin) {
					view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOff);
				}
				else {
					view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
				}


				// The sync icon is on only when both a connection and a sign-in exist. Otherwise
				// the label explains that syncing is unavailable.
				if (HTTPRequestManager.IsInternetAvailable() && gameSocialService.IsLogin) {
					LbCloudInfoAble();
					view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);
				}
				else {
					LbCloudInfoUnable();
					view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
				}
			}
		}

		private void LbCloudInfoAble() {
			view.settings.lbCloudInfo.text = ScriptLocalization.Get("TID_ABLE_TO_SYNC_INFO_ANDROID");
		}

		private void LbCloudInfoUnable() {
			view.settings.lbCloudInfo.text = ScriptLocalization.Get("TID_UNABLE_TO_SYNC_INFO_ANDROID");
		}

		private void OnDisable() {

		}

		/// <summary>
		/// Rebuilds the gas, survivor and diamond rows from their working data lists. The one-box
		/// item is pulled out before sorting. If the player can afford it, the list is sorted first
		/// and the item is then put at index 0, so it leads the row. Otherwise it is inserted first
		/// and the sort moves it among the unaffordable entries. An exception anywhere ends the
		/// rebuild at that point without further handling.
		/// </summary>
		public void GenerateOnEnable() {
			try {
				if (gasItemDataCollection != null) {
					if (gasItemDataCollection.Find(e => e.ItemType == ItemType.OneBox) != null) {
						oneToolBoxGas = gasItemDataCollection.Find(e => e.ItemType == ItemType.OneBox);
						gasItemDataCollection.Remove(oneToolBoxGas);
					}
				}
				if (playerModel.OtherInfo.IsUnlocked9thRoom) {
					if (playerModel.Detail.gas >= oneToolBoxGas.BigPrice) {
						SortItemList(gasItemDataCollection, playerModel.Detail.gas);
						gasItemDataCollection.Insert(0, oneToolBoxGas);
					}
					else {
						gasItemDataCollection.Insert(0, oneToolBoxGas);
						SortItemList(gasItemDataCollection, playerModel.Detail.gas);
					}
				}
				else {
					SortItemList(gasItemDataCollection, playerModel.Detail.gas);
				}

				SortItemList(survivorItemDataCollection, playerModel.Detail.survivor);

				GenerateItemBaseOnOriginal(survivorObjectOrginalCollection, survivorItemViewCollection, survivorItemDataCollection, playerModel.Detail.survivor, view.survivorCollection, ref lastSurvivorItemID);
				GenerateItemBaseOnOriginal(gasObjectOrginalCollection, gasItemViewCollection, gasItemDataCollection, playerModel.Detail.gas, view.gasCollection, ref lastGasItemID);

				// Toolbox items are added only if none are present, so repeated calls from enables
				// and UnlockRoomSuccess do not duplicate them.
				if (playerModel.OtherInfo.IsUnlocked9thRoom) {
					if (diamondItemDataCollection.FindAll(e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox).Count == 0) {
						diamondItemDataCollection.AddRange(toolBoxDataCollection);
					}
				}

				// Car upgrades come back only after a finished move-on, only if none are listed,
				// and only while the car level is below 5.
				if (playerModel.OtherInfo.LifeTimeMovingOnFinished != 0) {
					if (diamondItemDataCollection.FindAll(e => e.ItemType == ItemType.CarUpgrade).Count == 0 && playerModel.Car.Level < 5) {
						diamondItemDataCollection.AddRange(carDataCollection);
					}
				}
				// Puts the fixed-order diamond items first before the views are rebuilt.
				SortDamondListByOrder(diamondItemDataCollection);

				GenerateItemBaseOnOriginal(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);

				OnUpdateGas();
				OnUpdateSurvivor();
				OnUpdateDiamond();
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Chest views are supplied by the view, not generated. Each one gets the chest data whose
		/// Description equals the view object's name. A view with no matching entry is passed null.
		/// </summary>
		private void GenerateChest() {
			chestItemViewcollection = view.chestShop.chestCollectionView;
			for (int i = 0; i < chestItemViewcollection.Count; i++) {
				chestItemViewcollection[i].Init(chestItemDataCollection.Find(e => e.Description == chestItemViewcollection[i].name));
			}
		}

		/// <summary>
		/// Runs GenerateOnEnable, then resets scroll positions and refreshes enable states. An item
		/// is enabled when the player can pay its price and either its first RoomID is -1 or any
		/// one of its listed rooms is unlocked.
		/// </summary>
		private void OnEnable() {
			GenerateOnEnable();

			try {
				gasContent.localPosition = new Vector3(0, 0, -0.1f);
				survivorContent.localPosition = new Vector3(0, 0, -0.1f);
				diamondContent.localPosition = new Vector3(0, 0, -0.1f);

				if (gasItemViewCollection != null) {
					for (int i = 0; i < gasItemViewCollection.Count; i++) {
						if (playerModel.Detail.gas >= gasItemViewCollection[i].itemData.BigPrice) {
							// -1 in the first RoomID marks an item not tied to a room. Otherwise
							// one unlocked room from the list is enough.
							if (gasItemViewCollection[i].itemData.RoomID[0] == -1) {
								gasItemViewCollection[i].SetEnableState();
							}
							else {
								bool re = false;
								for (int j = 0; j < gasItemViewCollection[i].itemData.RoomID.Count; j++) {
									if (playerModel.Detail.roomIDUlockedCollection.Contains(gasItemViewCollection[i].itemData.RoomID[j])) {
										re = true;
										break;
									}
								}
								if (re) {
									gasItemViewCollection[i].SetEnableState();
								}
								else {
									gasItemViewCollection[i].SetDisableState();
								}
							}
						}
						else {
							gasItemViewCollection[i].SetDisableState();
						}
					}
				}

				if (diamondItemViewCollection != null) {
					OnUpdateDiamond();
				}

				if (survivorItemViewCollection != null) {
					for (int i = 0; i < survivorItemViewCollection.Count; i++) {
						if (playerModel.Detail.survivor >= survivorItemViewCollection[i].itemData.BigPrice) {
							if (survivorItemViewCollection[i].itemData.RoomID[0] == -1) {
								survivorItemViewCollection[i].SetEnableState();
							}
							else {
								bool re = false;
								for (int j = 0; j < survivorItemViewCollection[i].itemData.RoomID.Count; j++) {
									if (playerModel.Detail.roomIDUlockedCollection.Contains(survivorItemViewCollection[i].itemData.RoomID[j])) {
										re = true;
										break;
									}
								}
								if (re) {
									survivorItemViewCollection[i].SetEnableState();
								}
								else {
									survivorItemViewCollection[i].SetDisableState();
								}
							}
						}
						else {
							survivorItemViewCollection[i].SetDisableState();
						}
					}
				}

				// Notifies listeners of PermamentProfitBonus each time the shop is enabled.
				dispatcher.Dispatch(GameEvent.PermamentProfitBonus);

				OnUpdateToolBox();
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Uses the plural format only for more than one toolbox, so both 0 and 1 use the singular
		/// text.
		/// </summary>
		private void OnUpdateToolBox() {
			string format = playerModel.Detail.toolbox > 1 ? ScriptLocalization.Get("TID_POPUP_TOOXBOXVIEW_TOOLBOXES") : ScriptLocalization.Get("TID_POPUP_TOOXBOXVIEW_TOOLBOX");

			view.lbToolBoxes.text = string.Format(format, playerModel.Detail.toolbox);
		}


		/// <summary>
		/// Wires events that are needed before any data exists and finds each row's Content
		/// transform. It also registers this mediator with ServiceLocator, which the ProgressSync
		/// flow and others reach it through. Listeners for purchases and currency updates are added
		/// later, in OnLoadDataSuccess, because they read lists that only exist after loading.
		/// </summary>
		public override void OnRegister() {
			dispatcher.AddListener(GameEvent.UnlockRoomSuccess, GenerateOnEnable);
			dispatcher.AddListener(GameEvent.UpdateToolbox, OnUpdateToolBox);
			dispatcher.AddListener(GameEvent.OnDontEnoughDiamond, OnDontEnoughDiamond);

			view.diamondCollection.Value = 0;

			gasContent = view.gasCollection.transform.FindChild("Content").transform;
			diamondContent = view.diamondCollection.transform.FindChild("Content").transform;
			survivorContent = view.survivorCollection.transform.FindChild("Content").transform;

			view.survivorCollection.Value = 0;

			dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
			dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);


			ServiceLocator.Set<UIShopMediator>(this);

			view.survivorConfirm.Init();
			view.statsView.btnOpenToolBox.OnClick += ShopView_statsView_btnOpenToolBox_OnClick;


			// The sync controls start in the unavailable state until a LoginToGameService event
			// finds a signed-in user.
			LbCloudInfoUnable();
			view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
			// Only the signed-in case updates icons. When not signed in, this handler leaves the
			// icons as they were.
			dispatcher.AddListener(GameEvent.LoginToGameService, delegate() {
				if (gameSocialService.IsLogin) {
					view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
					if (HTTPRequestManager.IsInternetAvailable()) {
						LbCloudInfoAble();
						view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);

					}
					else {
						LbCloudInfoUnable();
						view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
					}
				}
			});

			// On resume, the icons are rechecked after a one second delay in ReCheckIconState.
			dispatcher.AddListener(GameEvent.GameResume, delegate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
				routineRunner.StartCoroutine(ReCheckIconState());
			});
			view.settings.btnContactUs.OnClick += delegate () {
				view.SendEmail();
			};
			// Signs in to the game service; LoginToGameService then refreshes the icons.
			view.settings.btnGameCenter.OnClick += delegate () {
				gameSocialService.Login(null);
			};


			// Sync works only when signed in, for the signed-in user. The activity indicator is stopped in both the
			// success and failure callbacks.
			view.settings.btnSync.OnClick += delegate () {
				// The player ID is overwritten with the social platform's local user ID before the
				// server request. That ID and the device identifier select the saved progress.
				if (gameSocialService.IsLogin) {
					Handheld.StartActivityIndicator();
					string deviceId = SystemInfo.deviceUniqueIdentifier;
					playerModel.OtherInfo.PlayerID = Social.localUser.id;
					// On success, the ProgressSync popup is made closable and opened. The response
					// object itself is not read here.
					ServiceLocator.Get<ProgressSyncPopupMediator>().GetPlayerDataFromServer(playerModel.OtherInfo.PlayerID, deviceId, delegate (PlayerDataResponse response) {
						ServiceLocator.Get<ProgressSyncPopupMediator>().view.AllowToClose();
						popupController.Open(GamePopup.ProgressSync);
						Debugger.Log("Success");
						Handheld.StopActivityIndicator();
					}, delegate () {
						Debugger.Log("Failed");
						Handheld.StopActivityIndicator();
					});
				}
			};
		}



		/// <summary>
		/// Switches the shop to the diamond purchase tab when the player lacks diamonds.
		/// </summary>
		public void OnDontEnoughDiamond() {
			view.toggleGroupButton.SelectedIndex = (int)ShopTabDefine.BuyDiamond;
		}

		/// <summary>
		/// Switches the shop to the toolbox tab.
		/// </summary>
		public void ImproveWeapon() {
			view.toggleGroupButton.SelectedIndex = (int)ShopTabDefine.ToolBox;
		}

		/// <summary>
		/// Waits one second, then applies the same icon and label rules as the settings tab in
		/// OnTabChanged.
		/// </summary>
		private IEnumerator ReCheckIconState() {
			yield return new WaitForSeconds(1.0f);


			if (!gameSocialService.IsLogin) {
				view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOff);
			}
			else {
				view.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
			}


			if (HTTPRequestManager.IsInternetAvailable() && gameSocialService.IsLogin) {
				LbCloudInfoAble();
				view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);
			}
			else {
				LbCloudInfoUnable();
				view.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
			}
		}

		/// <summary>
		/// Before the ninth room is unlocked, the unavailable popup opens instead of the toolbox
		/// popup.
		/// </summary>
		private void ShopView_statsView_btnOpenToolBox_OnClick() {
			if (!playerModel.OtherInfo.IsUnlocked9thRoom) {
				popupController.Open(GamePopup.BluePrintUnAvailable);
				return;
			}
			popupController.Open(GamePopup.OpenBlueBox);
		}

		private void OnMovingOnFinished() {
			ResetData();
		}

		/// <summary>
		/// Resets the rows after a move-on. The survivor and gas lists are refilled from the
		/// original collections, and toolbox items leave the diamond list. Fresh view lists are
		/// built from the existing pools.
		/// </summary>
		private void ResetData() {
			view.buyAll.SetActive(false);

			survivorItemDataCollection.Clear();
			gasItemDataCollection.Clear();

			survivorItemDataCollection.AddRange(totalItemData.SurvivorOrginalItemCollection);
			gasItemDataCollection.AddRange(totalItemData.GasOrginalItemCollection);
			diamondItemDataCollection.RemoveAll(e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);


			survivorItemViewCollection = new List<UIItemElementView>();
			gasItemViewCollection = new List<UIItemElementView>();
			diamondItemViewCollection = new List<UIItemElementView>();

			// Pooled diamond views beyond the new data count are hidden, because
			// GenerateItemBaseOnOriginal only activates the slots it fills.
			for (int i = diamondItemDataCollection.Count; i < diamondObjectOrginalCollection.Count; i++) {
				diamondObjectOrginalCollection[i].gameObject.SetActive(false);
			}


			// The survivor and gas rows are built from the original collections themselves rather
			// than the just refilled working lists.
			GenerateItemBaseOnOriginal(survivorObjectOrginalCollection, survivorItemViewCollection, totalItemData.SurvivorOrginalItemCollection, playerModel.Detail.survivor, view.survivorCollection, ref lastSurvivorItemID);
			GenerateItemBaseOnOriginal(gasObjectOrginalCollection, gasItemViewCollection, totalItemData.GasOrginalItemCollection, playerModel.Detail.gas, view.gasCollection, ref lastGasItemID);
			GenerateItemBaseOnOriginal(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);
		}

		/// <summary>
		/// Loads saved sound and notification settings into the settings tab and hooks its buttons.
		/// It is called from OnLoadDataSuccess, so a second load event would add the handlers
		/// again.
		/// </summary>
		private void SetSettingsView() {
			view.settings.spMusic = view.settings.btnMusic.GetComponent<tk2dBaseSprite>();
			view.settings.spSFX = view.settings.btnSoundFX.GetComponent<tk2dBaseSprite>();

			view.settings.SetMusicState(playerModel.Settings.isMusic);
			view.settings.SetSoundFXState(playerModel.Settings.isSoundFX);
			view.settings.SetNoficationState(playerModel.Settings.isNotification);
			// The sound engine starts with both on; a saved setting that is off mutes it now.
			if (!playerModel.Settings.isMusic) {
				ServiceLocator.Get<ISoundEngine>().Mute();
			}
			if (!playerModel.Settings.isSoundFX) {
				ServiceLocator.Get<ISoundEngine>().MuteSFX();
			}

			view.settings.btnMusic.OnClick += OnMusicButtonClick;
			view.settings.btnSoundFX.OnClick += OnSoundButtonClick;
			view.settings.btnRateUs.OnRelease += OnRateUsButtonClick;
			// Turning notifications off also cancels every scheduled message. Turning them on
			// schedules nothing here.
			view.settings.btnNotification.OnClick += delegate () {
				playerModel.Settings.isNotification = !playerModel.Settings.isNotification;
				if (!playerModel.Settings.isNotification) {
					notificationService.CancelAllMessage();
				}
				view.settings.SetNoficationState(playerModel.Settings.isNotification);
			};
		}

		/// <summary>
		/// Flips the saved music flag and its icon. The same Mute call is made whichever way the
		/// flag flips.
		/// </summary>
		private void OnMusicButtonClick() {
			playerModel.Settings.isMusic = !playerModel.Settings.isMusic;
			view.settings.SetMusicState(playerModel.Settings.isMusic);
			ServiceLocator.Get<ISoundEngine>().Mute();
		}

		/// <summary>
		/// Flips the saved sound-effects flag and calls MuteSFX the same way as the music button.
		/// </summary>
		private void OnSoundButtonClick() {
			playerModel.Settings.isSoundFX = !playerModel.Settings.isSoundFX;
			view.settings.SetSoundFXState(playerModel.Settings.isSoundFX);
			ServiceLocator.Get<ISoundEngine>().MuteSFX();
		}

		/// <summary>
		/// Forwards to RateUsPopupMediator through the service locator.
		/// </summary>
		private void OnRateUsButtonClick() {
			ServiceLocator.Get<RateUsPopupMediator>().RateUs();
		}

		/// <summary>
		/// Main setup after player data loads. Bought gas and survivor items are removed. The
		/// diamond list gets the lowest tap and car tiers above the player's current bonuses, and
		/// toolbox and car items are gated. Views are then created from the template, chests are
		/// bound, and states are refreshed. Finally the shop object is deactivated, so later
		/// enables go through OnEnable.
		/// </summary>
		private void OnLoadDataSuccess() {
			dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);

			dispatcher.AddListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);
			dispatcher.AddListener(GameEvent.UpdateDiamond, OnUpdateDiamond);
			dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);

			SetSettingsView();

			// Registers the shop under GamePopup.Shop so the popup controller can open it.
			popupController.PopupDict.Add(GamePopup.Shop, this);
			gasItemDataCollection = totalItemData.GasItemCollection;
			// The one-box item is taken out of the gas list here. GenerateOnEnable decides when to
			// put it back at the front.
			oneToolBoxGas = gasItemDataCollection.Find(e => e.ItemType == ItemType.OneBox);
			gasItemDataCollection.Remove(oneToolBoxGas);

			survivorItemDataCollection = totalItemData.SurvivorItemCollection;
			// The gas and survivor items bought before this start stay out of the shop.
			gasItemDataCollection.RemoveAll(e => playerModel.Detail.boughtItemIDCollection.Contains(e.ID));
			survivorItemDataCollection.RemoveAll(e => playerModel.Detail.boughtItemIDCollection.Contains(e.ID));
			diamondItemDataCollection = totalItemData.DiamondItemCollection;
			chestItemDataCollection = totalItemData.ChestItemCollection;

			// Tap and car upgrades are removed from the diamond list, then re-added below as only
			// the next tier of each.
			diamondItemDataCollection.RemoveAll(e => e.ItemType == ItemType.TapUpgrade || e.ItemType == ItemType.CarUpgrade);


			// With the fog-away bonus active, the tap bonus is halved before comparing. A
			// ProfitBonus of 6 becomes 3, so tiers with ItemValue above 3 are offered.
			float tapBonus = playerModel.Bonus.IsApplyFogAway ? playerModel.Tap.ProfitBonus / 2f : playerModel.Tap.ProfitBonus;
			tapItemDataCollection = totalItemData.DiamondOrginalItemCollection.FindAll(e => e.ItemType == ItemType.TapUpgrade && e.ItemValue > tapBonus);
			carItemUpdateCollection = totalItemData.DiamondOrginalItemCollection.FindAll(e => e.ItemType == ItemType.CarUpgrade && e.ItemValue > playerModel.Car.DistanceBonus);

			// Sorted before the first tier is taken, so the lowest tier above the bonus is offered.
			tapItemDataCollection.Sort((x, y) => x.ItemValue.CompareTo(y.ItemValue));
			carItemUpdateCollection.Sort((x, y) => x.ItemValue.CompareTo(y.ItemValue));

			if (tapItemDataCollection != null && tapItemDataCollection.Count > 0) {
				diamondItemDataCollection.Add(tapItemDataCollection[0]);
				
			}

			if (carItemUpdateCollection != null && carItemUpdateCollection.Count > 0) {
				diamondItemDataCollection.Add(carItemUpdateCollection[0]);
			}
			SortDamondListByOrder(diamondItemDataCollection);

			// Toolbox items are captured before they are removed for players without the ninth
			// room.
			toolBoxDataCollection = totalItemData.DiamondItemCollection.FindAll(e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);
			if (!playerModel.OtherInfo.IsUnlocked9thRoom) {
				diamondItemDataCollection.RemoveAll(e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);
			}

			// Car entries are captured before the move-on check, so GenerateOnEnable can add them
			// back later.
			carDataCollection = diamondItemDataCollection.FindAll(e => e.ItemType == ItemType.CarUpgrade);
			if (playerModel.OtherInfo.LifeTimeMovingOnFinished == 0) {
				diamondItemDataCollection.RemoveAll(e => e.ItemType == ItemType.CarUpgrade);
			}



			survivorItemViewCollection = new List<UIItemElementView>();
			diamondItemViewCollection = new List<UIItemElementView>();
			gasItemViewCollection = new List<UIItemElementView>();

			// Pools start empty, and GenerateItem fills each one with the views it creates.
			gasObjectOrginalCollection = new List<UIItemElementView>();
			diamondObjectOrginalCollection = new List<UIItemElementView>();
			survivorObjectOrginalCollection = new List<UIItemElementView>();
			chestObjectOrginalCollection = new List<UIItemElementView>();

			itemTemplate = Resources.Load<GameObject>(ResourceConfig.ItemUpgradeTemplate);

			GenerateItem(survivorObjectOrginalCollection, survivorItemViewCollection, survivorItemDataCollection, itemTemplate, playerModel.Detail.survivor, view.survivorCollection, ref lastSurvivorItemID);
			GenerateItem(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, itemTemplate, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);
			GenerateItem(gasObjectOrginalCollection, gasItemViewCollection, gasItemDataCollection, itemTemplate, playerModel.Detail.gas, view.gasCollection, ref lastGasItemID);

			// Chests must be bound before OnUpdateDiamond, which reads chestItemViewcollection.
			GenerateChest();

			OnUpdateGas();
			OnUpdateSurvivor();
			OnUpdateDiamond();

			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Moves diamond items with these icons to the front in this order by swapping. Each found
		/// icon goes into the next free front position. Example: [A, car, 24h] becomes [car, A,
		/// 24h] after the car swap, then [car, 24h, A]. Items with other icons follow in whatever
		/// order the swaps leave.
		/// </summary>
		private void SortDamondListByOrder(ListItemData listItemData) {
			string[] iconSorter = new string[]
			{
			"upgradeIcon_diamond_permanentPrrofit3x",
			"upgradeIcon_diamond_collectSurvivors",
			"upgradeIcon_diamond_3Blueprintboxes",
			"upgradeIcon_diamond_1SpecialBlueprintbox",
			"upgradeIcon_diamond_mightyFinger",
			"upgradeIcon_diamond_car",
			"upgradeIcon_diamond_moveClock7days",
			"upgradeIcon_diamond_moveClock24h",
			"upgradeIcon_diamond_moveClock4h"
			};
			int order = 0;

			for (int i = 0; i < iconSorter.Length; i++) {
				FindAndSwapInList(iconSorter[i], ref order, listItemData);
			}
		}

		/// <summary>
		/// Refills a row from up to ten data entries. Pooled views are reused by index, and new
		/// ones are instantiated from itemTemplate only when the pool is too short. Slot i goes to
		/// x = i * 18, and its data, name and last ID are updated. Pool views past the data count
		/// are not deactivated here. The caller must set enable states afterwards.
		/// </summary>
		private void GenerateItemBaseOnOriginal(List<UIItemElementView> originalViewCollection, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, BigDouble currentPrice, tk2dUIScrollableArea parentView, ref int lastItemID) {
			Transform content = parentView.transform.FindChild("Content");

			// The shown list is cleared and rebuilt, but pool order is kept, so shown slot i is
			// always pool view i.
			itemViewCollection.Clear();
			Debugger.Log("OriginalView Count : " + originalViewCollection.Count);
			Debugger.Log("itemDataCollection Count : " + itemDataCollection.Count);
			for (int i = 0; i < MAX_ITEM_COUNT; i++) {
				if (itemDataCollection.Count <= i) {
					break;
				}
				else {
					if (i >= originalViewCollection.Count) {
						GameObject templateInstance = Instantiate(itemTemplate, Vector3.zero, Quaternion.identity) as GameObject;
						templateInstance.transform.SetParent(content);
						templateInstance.transform.localPosition = new Vector3(i * 18f, -3.3f, 0f);
						templateInstance.transform.localScale = new Vector3(1f, 1f, 1f);

						UIItemElementView itemView = templateInstance.GetComponent<UIItemElementView>();
						originalViewCollection.Add(itemView);
					}

					ItemData itemData = itemDataCollection[i];

					originalViewCollection[i].transform.localPosition = new Vector3(i * 18f, -3.3f, 0f);
					originalViewCollection[i].gameObject.SetActive(true);
					originalViewCollection[i].itemData = itemData;
					
					originalViewCollection[i].Init(itemData);
					originalViewCollection[i].name = parentView.gameObject.name + "_" + itemData.ID;

					itemViewCollection.Add(originalViewCollection[i]);
					lastItemID = itemData.ID;
				}
			}

			// Sets the scroll length from the shown count. Four items give 17.8 * 4 + 1 = 72.2.
			if (itemViewCollection.Count > 0) {
				tk2dUILayout endItem = itemViewCollection[itemViewCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItem = itemViewCollection[0].GetComponent <tk2dUILayout>();
				parentView.ContentLength = LENGTH_ITEM * itemViewCollection.Count + 1f;
			}
		}

		/// <summary>
		/// First build of a row. It instantiates one new view per data entry, up to ten, parents it
		/// under Content, and adds it to both the shown list and the pool. Unlike the rebuild path,
		/// it sets enable state here by comparing the currency total with Price only, ignoring
		/// rooms.
		/// </summary>
		private void GenerateItem(List<UIItemElementView> originalViewCollection, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, GameObject template, BigDouble currentPrice, tk2dUIScrollableArea parentView, ref int lastItemID) {
			Transform content = parentView.transform.FindChild("Content");

			for (int i = 0; i < itemDataCollection.Count; i++) {
				if (i == MAX_ITEM_COUNT) {
					break;
				}
				else {
					ItemData itemData = itemDataCollection[i];
					GameObject templateInstance = Instantiate(template, Vector3.zero, Quaternion.identity) as GameObject;
					templateInstance.transform.SetParent(content);
					templateInstance.transform.localPosition = new Vector3(i * 18f, -3.3f, 0f);

					UIItemElementView itemView = templateInstance.GetComponent<UIItemElementView>();

					itemView.itemData = itemData;
					// Among affordable items, a tap upgrade priced below 1 and any car upgrade are
					// remembered in the public fields. Later matches overwrite earlier ones.
					if (currentPrice >= itemData.Price) {
						if (itemData.ItemType == ItemType.TapUpgrade && itemData.Price < 1.0) {
							firstArmyFingerItem = itemView;
						}

						if (itemData.ItemType == ItemType.CarUpgrade) {
							firstCarItemUgrade = itemView;
						}
						itemView.SetEnableState();
					}
					else {
						itemView.SetDisableState();
					}

					itemView.Init(itemData);
					itemView.name = parentView.gameObject.name + "_" + itemData.ID;

					itemViewCollection.Add(itemView);
					originalViewCollection.Add(itemView);

					lastItemID = itemData.ID;
				}
			}

			if (itemViewCollection.Count > 0) {
				tk2dUILayout endItem = itemViewCollection[itemViewCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItem = itemViewCollection[0].GetComponent<tk2dUILayout>();
				parentView.ContentLength = LENGTH_ITEM * itemViewCollection.Count + 1f;
			}
		}

		/// <summary>
		/// Returns true when any room up to one ID past the highest unlocked still lacks
		/// blueprints. Rooms 9 and below need 3, and later rooms need their own BlueprintNumber.
		/// With totalRoomIDUnlocked at 4, rooms with IDs up to 5 are checked.
		/// </summary>
		public bool IsAvaiableRoomwithMissingBluePrint() {
			List<int> roomIDcollection = new List<int>();
			for (int i = 0; i < roomViewModel.Count; i++) {
				if (roomViewModel[i].model.Info.ID <= (playerModel.Detail.totalRoomIDUnlocked + LOCKED_ROW)) {
					if (roomViewModel[i].model.Info.ID <= 9) {
						if (roomViewModel[i].model.BluePrint.TotalBluePrint < REQUIRE_TOTAL_BLUEPRINT) {
							roomIDcollection.Add(roomViewModel[i].model.Info.ID);
						}
					}
					else if (roomViewModel[i].model.BluePrint.TotalBluePrint < roomViewModel[i].model.UnlockCondition.BlueprintNumber) {
						roomIDcollection.Add(roomViewModel[i].model.Info.ID);
					}

				}
			}

			if (roomIDcollection.Count == 0) return false;
			else return true;
		}

		/// <summary>
		/// Refreshes gas item states with the same price and room rule as OnEnable.
		/// </summary>
		private void OnUpdateGas() {
			for (int i = 0; i < gasItemViewCollection.Count; i++) {
				if (playerModel.Detail.gas >= gasItemViewCollection[i].itemData.BigPrice) {
					if (gasItemViewCollection[i].itemData.RoomID[0] == -1) {
						gasItemViewCollection[i].SetEnableState();
					}
					else {
						bool re = false;
						for (int j = 0; j < gasItemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.roomIDUlockedCollection.Contains(gasItemViewCollection[i].itemData.RoomID[j])) {
								re = true;
								break;
							}
						}
						if (re) {
							gasItemViewCollection[i].SetEnableState();
						}
						else {
							gasItemViewCollection[i].SetDisableState();
						}
					}
				}
				else {
					gasItemViewCollection[i].SetDisableState();
				}
			}

		}

		/// <summary>
		/// Enables diamond items the player can afford. The special blueprint box also needs at
		/// least 9 rooms under ten unlocked and a room still missing blueprints. Chest views follow
		/// the same diamond price check, so GenerateChest must have run before this method.
		/// </summary>
		private void OnUpdateDiamond() {
			for (int i = 0; i < diamondItemViewCollection.Count; i++) {
				if (playerModel.Detail.diamond >= diamondItemViewCollection[i].itemData.Price) {
					if (diamondItemViewCollection[i].itemData.ItemType == ItemType.SpecialBluePrintBox) {
						if (playerModel.Detail.totalRoomUnderTenUnlocked >= 9 && IsAvaiableRoomwithMissingBluePrint()) {
							diamondItemViewCollection[i].SetEnableState();
						}
						else {
							diamondItemViewCollection[i].SetDisableState();
						}
					}
					else {
						diamondItemViewCollection[i].SetEnableState();
					}
				}
				else {
					diamondItemViewCollection[i].SetDisableState();
				}
			}

			for (int i = 0; i < chestItemViewcollection.Count; i++) {
				if (playerModel.Detail.diamond >= chestItemViewcollection[i].itemData.Price) {
					chestItemViewcollection[i].SetEnableState();
				}
				else {
					chestItemViewcollection[i].SetDisableState();
				}
			}
		}

		/// <summary>
		/// Refreshes survivor item states with the same price and room rule as the gas row.
		/// </summary>
		private void OnUpdateSurvivor() {
			for (int i = 0; i < survivorItemViewCollection.Count; i++) {
				if (playerModel.Detail.survivor >= survivorItemViewCollection[i].itemData.BigPrice) {
					if (survivorItemViewCollection[i].itemData.RoomID[0] == -1) {
						survivorItemViewCollection[i].SetEnableState();
					}
					else {
						bool re = false;
						for (int j = 0; j < survivorItemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.roomIDUlockedCollection.Contains(survivorItemViewCollection[i].itemData.RoomID[j])) {
								re = true;
								break;
							}
						}
						if (re) {
							survivorItemViewCollection[i].SetEnableState();
						}
						else {
							survivorItemViewCollection[i].SetDisableState();
						}
					}
				}
				else {
					survivorItemViewCollection[i].SetDisableState();
				}
			}
		}

		/// <summary>
		/// Removes a bought item from a row without rebuilding it. Each shown slot from the bought
		/// one onward takes the next slot's data. The last slot then gets the data entry after
		/// lastItemID, or is hidden and dropped when none is left. Example: data IDs 1–12 with 1–10
		/// shown and last ID 10. Buying 3 shifts slots to 4–10, and entry 11 fills the last slot,
		/// so lastItemID becomes 11.
		/// </summary>
		private void ReArrangeItemWhenBuySuccess(ItemData itemData, BigDouble currentPrice, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, ref int lastItemID) {
			int index = itemViewCollection.FindIndex(e => e.itemData == itemData);
			itemDataCollection.Remove(itemData);

			for (int i = index; i < itemViewCollection.Count - 1; i++) {
				itemViewCollection[i].itemData = itemViewCollection[i + 1].itemData;
				itemViewCollection[i].Init(itemViewCollection[i + 1].itemData);
				if (currentPrice >= itemViewCollection[i].itemData.Price) {
					if (itemViewCollection[i].itemData.RoomID[0] == -1) {
						itemViewCollection[i].SetEnableState();
					}
					else {
						bool re = false;
						for (int j = 0; j < itemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.roomIDUlockedCollection.Contains(itemViewCollection[i].itemData.RoomID[j])) {
								re = true;
								break;
							}
						}
						if (re) {
							itemViewCollection[i].SetEnableState();
						}
						else {
							itemViewCollection[i].SetDisableState();
						}
					}
				}
				else {
					itemViewCollection[i].SetDisableState();
				}
			}

			// Example of the end case: data [1, 2, 3] all shown, buy 2. The data becomes [1, 3]
			// and ID 3 is at index 1. Index 2 is out of range, so the duplicate last slot is
			// hidden.
			int id = lastItemID;
			var index2 = itemDataCollection.FindIndex(e => e.ID == id);
			// If the last shown item was the one bought, the entry that followed it has moved up
			// into its place, the last view slot, so index2 + 1 must point at that slot.
			if (index2 == -1) {
				index2 = itemViewCollection.Count - 2;
			}
			if (index2 + 1 < itemDataCollection.Count) {
				var itemData2 = itemDataCollection[index2 + 1];
				if (itemData2 != null) {
					itemViewCollection[itemViewCollection.Count - 1].itemData = itemData2;
					itemViewCollection[itemViewCollection.Count - 1].Init(itemViewCollection[itemViewCollection.Count - 1].itemData);
					lastItemID = itemData2.ID;
					if (currentPrice >= itemData2.Price) {
						if (itemViewCollection[itemViewCollection.Count - 1].itemData.RoomID[0] == -1) {
							itemViewCollection[itemViewCollection.Count - 1].SetEnableState();
						}
						else {
							bool re = false;
							for (int j = 0; j < itemViewCollection[itemViewCollection.Count - 1].itemData.RoomID.Count; j++) {
								if (playerModel.Detail.roomIDUlockedCollection.Contains(itemViewCollection[itemViewCollection.Count - 1].itemData.RoomID[j])) {
									re = true;
									break;
								}
							}
							if (re) {
								itemViewCollection[itemViewCollection.Count - 1].SetEnableState();
							}
							else {
								itemViewCollection[itemViewCollection.Count - 1].SetDisableState();
							}
						}
					}
					else {
						itemViewCollection[itemViewCollection.Count - 1].SetDisableState();
					}
				}
				else {
					itemViewCollection[itemViewCollection.Count - 1].gameObject.SetActive(false);
					itemViewCollection.RemoveAt(itemViewCollection.Count - 1);
				}
			}
			else {
				itemViewCollection[itemViewCollection.Count - 1].gameObject.SetActive(false);
				itemViewCollection.RemoveAt(itemViewCollection.Count - 1);
			}

			// An emptied row shows the "bought everything" message on whichever tab is selected.
			if (itemViewCollection.Count == 0) {
				view.EnableBuyAllMess(view.toggleGroupButton.SelectedIndex);
			}
		}

		/// <summary>
		/// Updates the shop after a purchase, by currency. The gas one-box stays in slot 0 at a
		/// higher price. Other gas and survivor items leave their rows. A diamond tap or car
		/// upgrade is replaced in place by the next higher tier, or removed when none remains. The
		/// special blueprint box is repriced and the diamond row rebuilt.
		/// </summary>
		private void OnBuyAnItemSuccess(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
			ItemData itemData = (ItemData)payLoad.data;
			switch (itemData.paymentType) {
				case PaymentType.Gas:
					if (itemData.ItemType == ItemType.OneBox) {
						playerModel.OtherInfo.NumberOfOneBoxGas++;
						// Raises the price in place. The item stays at gasItemViewCollection[0],
						// where GenerateOnEnable inserts it.
						itemData.BigPrice = ZombieMath.NextOneBoxGasPrice(itemData.BigPrice);
						gasItemViewCollection[0].Init(itemData);
						ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.BuyOneToolBoxByGas);
						OnUpdateGas();
					}
					else {
						ReArrangeItemWhenBuySuccess(itemData, playerModel.Detail.gas, gasItemViewCollection, gasItemDataCollection, ref lastGasItemID);
						ReCalculateContentLengthForScrollView(gasItemViewCollection, view.gasCollection);
					}
					break;
				case PaymentType.Survivor:
					ReArrangeItemWhenBuySuccess(itemData, playerModel.Detail.survivor, survivorItemViewCollection, survivorItemDataCollection, ref lastSurvivorItemID);
					ReCalculateContentLengthForScrollView(survivorItemViewCollection, view.survivorCollection);
					break;
				case PaymentType.Diamond:
					if (itemData.ItemType == ItemType.TapUpgrade) {
						// tapItemDataCollection is sorted ascending, so Find returns the smallest
						// tier above the one bought.
						ItemData next = tapItemDataCollection.Find(e => e.ItemValue > itemData.ItemValue);
						if (next == null) {
							ReArrangeItemWhenBuySuccess(itemData, playerModel.Detail.diamond, diamondItemViewCollection, diamondItemDataCollection, ref lastDiamondItemID);
							ReCalculateContentLengthForScrollView(diamondItemViewCollection, view.diamondCollection);
							dispatcher.Dispatch(GameEvent.PermamentProfitBonus);
						}
						else {
							// The next tier takes the bought item's place in the data list, and
							// the whole diamond row is rebuilt from the pool.
							diamondItemDataCollection[diamondItemDataCollection.FindIndex(e => e == itemData)] = next;
							GenerateItemBaseOnOriginal(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);
							OnUpdateDiamond();
						}
					}

					if (itemData.ItemType == ItemType.CarUpgrade) {
						// carItemUpdateCollection is sorted by ItemValue ascending too.
						ItemData next = carItemUpdateCollection.Find(e => e.ItemValue > itemData.ItemValue);
						if (next == null) {
							ReArrangeItemWhenBuySuccess(itemData, playerModel.Detail.diamond, diamondItemViewCollection, diamondItemDataCollection, ref lastDiamondItemID);
							ReCalculateContentLengthForScrollView(diamondItemViewCollection, view.diamondCollection);
							dispatcher.Dispatch(GameEvent.PermamentProfitBonus);
						}
						else {
							diamondItemDataCollection[diamondItemDataCollection.FindIndex(e => e == itemData)] = next;
							GenerateItemBaseOnOriginal(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);
							OnUpdateDiamond();
						}

					}

					// The price is raised in both Price and BigPrice, and the item stays in the
					// list for further purchases.
					if (itemData.ItemType == ItemType.SpecialBluePrintBox) {
						itemData.Price = ZombieMath.NextSpecialBoxPrice(itemData.Price);
						itemData.BigPrice = new BigDouble(itemData.Price);
						GenerateItemBaseOnOriginal(diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.diamond, view.diamondCollection, ref lastDiamondItemID);
					}

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Swaps the data shown in an item's slot and the following slot when the item costs more.
		/// A following slot must exist.
		/// </summary>
		public void SwapShopElement(List<UIItemElementView> itemViewCollection, ItemData itemData) {
			int currentIndex = itemViewCollection.FindIndex(e => e.itemData == itemData);
			if (itemData.BigPrice > itemViewCollection[currentIndex + 1].itemData.BigPrice) {
				ItemData tempItemData = itemViewCollection[currentIndex].itemData;
				itemViewCollection[currentIndex].Init(itemViewCollection[currentIndex + 1].itemData);
				itemViewCollection[currentIndex + 1].Init(tempItemData);
			}
		}

		/// <summary>
		/// Updates the scroll length after a row shrinks. It is skipped when exactly ten items are
		/// shown.
		/// </summary>
		public void ReCalculateContentLengthForScrollView(List<UIItemElementView> itemCollection, tk2dUIScrollableArea scrollView) {
			if (itemCollection.Count > 0 && itemCollection.Count != MAX_ITEM_COUNT) {
				tk2dUILayout endItem = itemCollection[itemCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItem = itemCollection[0].GetComponent<tk2dUILayout>();
				scrollView.ContentLength = LENGTH_ITEM * itemCollection.Count + 1f;
			}
		}

		/// <summary>
		/// Opening and closing use the popup controller's animations on this transform.
		/// </summary>
		public void Open() {
			PopupController.OpenWithAnimate(transform);
		}

		public void Close() {
			view.enabled = false;
			PopupController.CloseWithAnimate(transform);
		}

		public GamePopup Name {
			get {
				return GamePopup.Shop;
			}
		}

		/// <summary>
		/// True only when every listed room is unlocked, so an empty RoomID list returns true. This
		/// is stricter than the any-room rule used for enable states.
		/// </summary>
		public bool CheckRoomContains(ItemData itemdata) {
			for (int j = 0; j < itemdata.RoomID.Count; j++) {
				if (!playerModel.Detail.roomIDUlockedCollection.Contains(itemdata.RoomID[j])) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Orders a row: items affordable at maxPrice and room-available go first, the rest after,
		/// and each part is sorted by price ascending. Example with maxPrice 100, no rooms, prices
		/// [150, 20, 80]. The scans stop at 150 and 80 and swap them to get [80, 20, 150], leaving
		/// right at 1. Sorting 0..1 gives [20, 80, 150].
		/// </summary>
		private void SortItemList(ListItemData listItemData, BigDouble maxPrice) {
			int left = 0;
			int right = listItemData.Count - 1;
			while (left < right) {
				// Skips affordable, unlocked items from the front. The scan breaks when it runs
				// off the end, which leaves left equal to Count.
				while ((listItemData[left].RoomID[0] == -1 || CheckRoomContains(listItemData[left])) && maxPrice >= listItemData[left].BigPrice) {
					left++;
					if (left == listItemData.Count) {
						break;
					}
				}

				while (((listItemData[right].RoomID[0] != -1 && !CheckRoomContains(listItemData[right])) || maxPrice < listItemData[right].BigPrice)) {
					right--;
					if (right == -1) {
						break;
					}
				}

				if (left < right) {
					Swap(left, right, listItemData);
					left++;
					right--;
				}
			}

			if (0 < right)
				ListItemSort(0, right, listItemData);

			if ((right + 1) < listItemData.Count - 1) {
				// Once more than nine rooms are unlocked, the unaffordable part is split again by
				// room availability.
				if (playerModel.Detail.totalRoomIDUnlocked > 9) {
					SortUnableBuyItem(right + 1, listItemData, maxPrice);
				}
				else {
					ListItemSort(right + 1, listItemData.Count - 1, listItemData);
				}
			}
		}

		/// <summary>
		/// Splits the entries from first onward into room-available items, then room-locked ones.
		/// Each group is sorted by price.
		/// </summary>
		private void SortUnableBuyItem(int first, ListItemData listItemData, BigDouble maxPrice) {
			int left = first;
			int right = listItemData.Count - 1;
			while (left < right) {
				while (listItemData[left].RoomID[0] == -1 || CheckRoomContains(listItemData[left])) {
					left++;
					if (left == listItemData.Count) {
						break;
					}
				}


				while (((listItemData[right].RoomID[0] != -1 && !CheckRoomContains(listItemData[right])))) {
					right--;
					if (right == -1) {
						break;
					}
				}

				if (left < right) {
					Swap(left, right, listItemData);
					left++;
					right--;
				}
			}

			if (first < right)
				ListItemSort(first, right, listItemData);

			if ((right + 1) < listItemData.Count - 1) {
				ListItemSort(right + 1, listItemData.Count - 1, listItemData);
			}
		}

		/// <summary>
		/// Quicksort by BigPrice ascending over indexes f to l. The pivot is the first element's
		/// price, and it recurses on both sides.
		/// </summary>
		private void ListItemSort(int f, int l, ListItemData listItemData) {
			int left = f;
			int right = l;

			BigDouble itemPrice = listItemData[left].BigPrice;

			while (left <= right) {
				while (left <= l && listItemData[left].BigPrice < itemPrice) {
					left++;
				}

				while (right >= f && listItemData[right].BigPrice > itemPrice) {
					right--;
				}
				if (left <= right) {
					Swap(left, right, listItemData);
					left++;
					right--;
				}
			}
			// The scans have crossed: f..right holds no price above the pivot's, left..l none
			// below it.


			if (left < l) {
				ListItemSort(left, l, listItemData);
			}

			if (right > f) {
				ListItemSort(f, right, listItemData);
			}
		}

		/// <summary>
		/// Exchanges the entries at two indexes of the list.
		/// </summary>
		public void Swap(int x, int y, ListItemData listItemData) {
			ItemData xItem = listItemData[x];
			listItemData[x] = listItemData[y];
			listItemData[y] = xItem;
		}

		/// <summary>
		/// Sorts diamond items by price. After the ninth room's first unlock, the special blueprint
		/// box is moved to the end first and left out of the sort.
		/// </summary>
		public void SortDiamondItemList(ListItemData listItemData) {
			int index = listItemData.FindIndex(e => e.ItemType == ItemType.SpecialBluePrintBox);
			if (playerModel.OtherInfo.FirstTimeUnlocked9thRoom) {
				Swap(index, listItemData.Count - 1, listItemData);
				ListItemSort(0, listItemData.Count - 2, listItemData);
			}
			else {
				ListItemSort(0, listItemData.Count - 1, listItemData);
			}
		}

		/// <summary>
		/// Swaps the first item with this icon into position order and advances order. A missing
		/// icon leaves both unchanged.
		/// </summary>
		private void FindAndSwapInList(string icon, ref int order, ListItemData listItemData) {
			int index = listItemData.FindIndex(e => e.Icon == icon);

			if (index != -1) {
				Swap(order, index, listItemData);
				order++;
			}
		}
	}
}
