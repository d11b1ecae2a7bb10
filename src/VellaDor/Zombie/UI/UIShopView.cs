using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI {
	/// <summary>
	/// The shop popup: its tab buttons, one scroll list per item tab (gas, survivor, diamond
	/// upgrades), the chest shop, the settings panel and the survivor confirm popup.
	/// UIShopMediator fills the lists and wires the settings buttons.
	/// </summary>
	public class UIShopView : View {
		private const string SUPPORT_EMAIL = "support@gamestudio.example";
		private const string SUPPORT_SUBJECT = "Feedback";

		/// <summary>
		/// The popup's close button; the tutorial hides it while it holds the shop.
		/// </summary>
		public tk2dUIItem closeButton;

		/// <summary>
		/// The tab buttons, in ShopTabDefine order.
		/// </summary>
		public tk2dUIToggleButtonGroup toggleGroupButton;

		/// <summary>
		/// The item lists; each holds a child "Content" that the rows go under.
		/// </summary>
		public tk2dUIScrollableArea gasCollection;
		public tk2dUIScrollableArea survivorCollection;
		public tk2dUIScrollableArea diamondCollection;

		public ChestShopUI chestShop;
		public SettingsUI settings;
		public SurvivorConfirmPopup survivorConfirm;
		public StatsUI statsView;

		/// <summary>
		/// The "bought everything" message shown over a list tab with no rows left; the
		/// mediator hides it on every tab change.
		/// </summary>
		public GameObject buyAll;
		public tk2dTextMesh lbBuyAll;

		/// <summary>
		/// Tool box count, as "N tool box(es)".
		/// </summary>
		public tk2dTextMesh lbToolBoxes;

		/// <summary>
		/// Marks the chest tab while the common chest can be taken for free.
		/// </summary>
		public GameObject freeChestNotify;

		/// <summary>
		/// Shows the "bought everything" message, naming the list of the given tab (a
		/// ShopTabDefine index).
		/// </summary>
		public void EnableBuyAllMess(int tabIndex) {
			switch ((ShopTabDefine)tabIndex) {
				case ShopTabDefine.GasUpgrade:
					lbBuyAll.text = "You have bought every gas upgrade";
					break;
				case ShopTabDefine.SurvivorUpgrade:
					lbBuyAll.text = "You have bought every survivor upgrade";
					break;
				default:
					lbBuyAll.text = "You have bought every upgrade";
					break;
			}
			buyAll.SetActive(true);
		}

		/// <summary>
		/// Called by the common chest row when its cooldown ends (true) or starts again (false).
		/// </summary>
		public void OnFreeChest(bool isFree) {
			freeChestNotify.SetActive(isFree);
		}

		/// <summary>
		/// Contact us: opens a mail to support.
		/// </summary>
		public void SendEmail() {
			Application.OpenURL("mailto:" + SUPPORT_EMAIL + "?subject=" + Uri.EscapeDataString(SUPPORT_SUBJECT));
		}

		/// <summary>
		/// The chest tab: one row per chest, laid out in the scene. Each row's GameObject is
		/// named after its chest's Description, which is how the mediator matches the data.
		/// </summary>
		[Serializable]
		public class ChestShopUI {
			public List<UIItemElementView> chestCollectionView;
		}

		/// <summary>
		/// The player's stats beside the lists, with the button that opens a toolbox.
		/// </summary>
		[Serializable]
		public class StatsUI {
			public tk2dUIItem btnOpenToolBox;
		}

		/// <summary>
		/// The settings tab: music, sound and notification toggles, rate us, contact us, and
		/// the sign-in and cloud sync buttons with their info line.
		/// </summary>
		[Serializable]
		public class SettingsUI {
			private const string MUSIC_ON = "button_music_on";
			private const string MUSIC_OFF = "button_music_off";
			private const string SOUND_FX_ON = "button_soundFX_on";
			private const string SOUND_FX_OFF = "button_soundFX_off";
			private const string NOTIFICATION_ON = "button_notification_on";
			private const string NOTIFICATION_OFF = "button_notification_off";

			public tk2dUIItem btnMusic;
			public tk2dUIItem btnSoundFX;
			public tk2dUIItem btnNotification;
			public tk2dUIItem btnRateUs;
			public tk2dUIItem btnContactUs;
			/// <summary>
			/// Google Play sign-in; its sprite shows whether the player is signed in, and a
			/// TextMeshPro child holds its caption.
			/// </summary>
			public tk2dUIItem btnGameCenter;
			/// <summary>
			/// Cloud sync; its sprite shows whether sync is possible (signed in and online).
			/// </summary>
			public tk2dUIItem btnSync;
			public tk2dTextMesh lbCloudInfo;

			/// <summary>
			/// The sprites of the music and sound buttons; the mediator takes them from the
			/// buttons.
			/// </summary>
			[NonSerialized]
			public tk2dBaseSprite spMusic;
			[NonSerialized]
			public tk2dBaseSprite spSFX;

			/// <summary>
			/// These show the on or off look of a toggle; the mediator keeps the setting.
			/// </summary>
			public void SetMusicState(bool isOn) {
				spMusic.SetSprite(isOn ? MUSIC_ON : MUSIC_OFF);
			}

			public void SetSoundFXState(bool isOn) {
				spSFX.SetSprite(isOn ? SOUND_FX_ON : SOUND_FX_OFF);
			}

			public void SetNoficationState(bool isOn) {
				btnNotification.GetComponent<tk2dBaseSprite>().SetSprite(isOn ? NOTIFICATION_ON : NOTIFICATION_OFF);
			}
		}
	}
}
