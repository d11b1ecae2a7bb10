/*
 * Leads the player from the upgrade button to the chest shop's ToolBox tab and its first chest.
 * Start hides the shop close button and starts a coroutine that waits one second and then for the
 * Normal state; it then puts a blink on the upgrade button and registers a one-time click handler.
 * That click opens the ToolBox tab, adds a blink to the tab, and subscribes to tab changes, popup
 * closes and chest opens. Selecting ToolBox moves a blink onto the first chest's buy button and
 * waits for the finish event, which shows the close button again and records completion.
 */
using System.Collections;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Database.Google;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Tutorial
{
	public class FirstTimeOpenChestShopStep : ITutorialStep
	{
		/// <summary>
		/// Static flag, true from the upgrade click until the free chest opens; other code can read
		/// it.
		/// </summary>
		public static bool isShowing = false ;
		GameObject upgradeBlinkButtonFx ;
		GameObject ToolBoxTabBlinkFX ;
		GameObject FXBlinkCloseButton ;
		GameObject freeChestBlink ;
		GameObject toolBoxToggleObj ;

		IButton upgradeButton;
		bool isChangedToToolBoxTab ;
		public void Finished()
		{
			ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowChestShopStep = true;
		}

		public void Start()
		{
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(GetFirstToolBoxDelay());
			// The close button stays hidden until OnFreeChestOpen shows it again, so the player
			// cannot leave the shop through it during this step.
			ServiceLocator.Get<UIShopMediator>().view.closeButton.gameObject.SetActive(false);
		}
		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.FirstTimeOpenChestShop;
			}
		}

		private IEnumerator GetFirstToolBoxDelay()
		{
			yield return new WaitForSeconds(1f);
			while( ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}

			upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
			// AddOnce means only the first click runs the handler.
			upgradeButton.clickSignal.AddOnce( OnUpgradeButtonClick ) ;
			upgradeBlinkButtonFx = ObjectPool.Spawn ( TutorialResourceConfig.FXCircleButtonBlink) ;
			upgradeBlinkButtonFx.transform.SetParent( upgradeButton.buttonObj.transform) ;
			upgradeBlinkButtonFx.transform.ResetToDefaultValue() ;
		}

		private void OnUpgradeButtonClick()
		{
			isShowing = true ;
			ServiceLocator.Get<ShopViewToggleGroup>().ShowTab( ShopTabDefine.ToolBox , true ) ;
			toolBoxToggleObj = ServiceLocator.Get<ShopViewToggleGroup>().GetTabObj( ShopTabDefine.ToolBox );
			ToolBoxTabBlinkFX = ObjectPool.Spawn ( TutorialResourceConfig.FXFirstToolBoxButtonBlink) ;
			ToolBoxTabBlinkFX.transform.SetParent( toolBoxToggleObj.transform) ;
			ToolBoxTabBlinkFX.transform.ResetToDefaultValue() ;
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnGroupdChange;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose,OnInGamePopupClose) ;
			// These three subscriptions each end on their own conditions.
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnOpenChest,OnOpenChest);
		}
		private void OnOpenChest(IEvent payLoad)
		{
			// Chests other than COMMON_CHEST return early, so the listener stays registered until
			// a common chest opens.
			var chestRewardData = (ChestRewardData) payLoad.data;
			if (chestRewardData.chestType != ChestType.COMMON_CHEST)
				return;
			// The state is stored as an int in player data.
			ServiceLocator.Get<SignalManager>().playerData.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.EquipWeapon;
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnOpenChest,OnOpenChest);
		}
		private void OnInGamePopupClose()
		{
			// While no common chest has been opened (count 0), the cleanup waits; once the count
			// is 1 or more, the first popup close runs it.
			if (ServiceLocator.Get<IPlayerData>().Detail.totalCommonChestOpened < 1)
				return ;
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose,OnInGamePopupClose) ;
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
			ObjectPool.Recycle(upgradeBlinkButtonFx) ;
			// Unity's bool conversion of an object is false for destroyed objects as well as null
			// ones.
			if( ToolBoxTabBlinkFX )
			{
				GameObject.DestroyImmediate( ToolBoxTabBlinkFX  );
			}
			if( FXBlinkCloseButton != null )
			{
				ObjectPool.Recycle(FXBlinkCloseButton) ;
			}
		}
		
		private void OnGroupdChange(tk2dUIToggleButtonGroup obj)
		{
			if (obj.SelectedIndex == (int)ShopTabDefine.ToolBox)
			{
				ToolBoxTabBlinkFX.SetActive(false) ;
				isChangedToToolBoxTab = true ;
				ServiceLocator.Get<UIShopMediator>().view.diamondCollection.contentContainer.transform.localPosition = new Vector3 (-36 , 0 ,-0.1f)  ;
				tk2dUIItem freeButton = ServiceLocator.Get<UIShopMediator>().view.chestShop.chestCollectionView[0].btnBuyItem ;
				// Reuses the same blink when the player switches back to ToolBox more than once.
				if( freeChestBlink == null )
				{
					freeChestBlink = ObjectPool.Spawn(TutorialResourceConfig.FXFreeChestBlink) ;
				}
				freeChestBlink.transform.parent = freeButton.transform ;
				freeChestBlink.transform.localPosition = new Vector3(-8.4f , 26.26f ,0) ;
				// The HasListener check stops a second registration when the ToolBox tab is
				// selected again.
				if( !ServiceLocator.Get<SignalManager>().dispatcher.HasListener(GameEvent.OnFirstTimeOpenChestShopFinish, OnFreeChestOpen))
				{
					ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnFirstTimeOpenChestShopFinish ,OnFreeChestOpen ) ;
				}
			}
			else
			{
				// Switching to any other tab shows the tab blink again, prompting a return to
				// ToolBox.
				ToolBoxTabBlinkFX.SetActive(true) ;
			}
		}
		private void OnFreeChestOpen()
		{
			isShowing = false ;
			// Tab changes no longer move the blink once the free chest has opened.
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnFirstTimeOpenChestShopFinish, OnFreeChestOpen) ;
			ServiceLocator.Get<UIShopMediator>().view.closeButton.gameObject.SetActive(true);
			freeChestBlink.SetActive(false) ;
			Finished() ;
		}
		~FirstTimeOpenChestShopStep()
		{
		}
	}
}
