/*
 * Runs the first-battle tutorial as a chain of callbacks. A coroutine waits one second, then waits
 * until the game is in the Normal state and the TutorialController reports done, and then shows
 * the FirstTimeBattle story. After that, each handler removes its own subscription and registers
 * the next one, so the steps run in order: story end, battle button click, start-battle click,
 * then the ability story and the first win, which run side by side. Blink effects taken from
 * ObjectPool are parented to buttons and kept in fields so that later handlers can hide or recycle
 * them. The first win sets the player-data tutorial flag and picks which closing story to show.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Battle.UIMediator;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class FirstTimeBattleStep : MonoBehaviour 
	{
		/// <summary>
		/// Looked up when the first story ends; its buttonObj becomes the parent of the
		/// battle-button blink.
		/// </summary>
		private IButton battleButton;
		private GameObject battleButtonBlink;
		private GameObject battleStartButtonBlink;
		/// <summary>
		/// Called from OnFirstWinBattle, so the flag is set on the first win, before the closing
		/// stories play.
		/// </summary>
		public void Finished()
		{
			ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowFirstTimeBattleStep = true;
		}

		public void Start()
		{
			// The coroutine runs on the shared RoutineRunner service rather than on this
			// component.
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(GetFirstTimeBattleDelay());
		}
		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.FirstTimeBattle;
			}
		}

		private IEnumerator GetFirstTimeBattleDelay()
		{
			yield return new WaitForSeconds(1f);
			// Polls once per frame and passes only when both conditions hold at the same time.
			while( ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || !ServiceLocator.Get<TutorialController>().IsDone )
			{
				yield return null;
			}
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeBattle);
			// The handler ignores the hash code, so the first mission end reported after this
			// subscription moves the tutorial forward.
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		private void OnEndMission(int hashCode)
		{
			// Unsubscribing first makes this run once even if more missions end later.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
			ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.BattleUnlocked);
			battleButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.battle) ;
			battleButtonBlink = ObjectPool.Spawn (TutorialResourceConfig.FXBattleButtonBlink) ;
			battleButtonBlink.transform.parent = battleButton.buttonObj.transform ;
			// A fixed offset in the button's local space, not the button's origin.
			battleButtonBlink.transform.localPosition = new Vector3(-11.2f ,-20.8f ,0) ;

			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnBattleButtonClick,OnBattleButtonClick) ;
		}

		private void OnBattleButtonClick( )
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnBattleButtonClick ,OnBattleButtonClick) ;
			battleStartButtonBlink = ObjectPool.Spawn (TutorialResourceConfig.FXStartBattleButtonBlink) ;
			// The BattleReadyPopupMediator view must already exist when the battle button is
			// clicked, because its btnBattle becomes the blink's parent.
			battleStartButtonBlink.transform.parent = ServiceLocator.Get<BattleReadyPopupMediator>().view.btnBattle.gameObject.transform ;
			battleStartButtonBlink.transform.localPosition = Vector3.zero ;

			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnStartBattleButtonClick,OnStartBattleButtonClick) ;
		}
		private void OnStartBattleButtonClick( ) 
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnStartBattleButtonClick ,OnStartBattleButtonClick) ;
			// Both listeners are registered together, so the ability-story path and the win path
			// advance independently of each other.
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnShowActiveAbilities ,OnShowActiveAbility) ;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.FirstWinBattle ,OnFirstWinBattle) ;
		}
		private void OnFirstWinBattle()
		{
			Finished();
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.FirstWinBattle ,OnFirstWinBattle) ;
			// The null checks skip recycling any blink that was never spawned.
			if( battleButtonBlink != null )
			{
				ObjectPool.Recycle( battleButtonBlink ) ;
			}
			if( battleStartButtonBlink != null )
			{
				ObjectPool.Recycle( battleStartButtonBlink ) ;
			}
			// Waits for the Normal state again before showing the closing story.
			ServiceLocator.Get<RoutineRunner>().StartCoroutine( WaitToNormalState() ) ;
		}
		private IEnumerator WaitToNormalState()
		{
			while( ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}

			// Chooses the closing path. With 8 rooms unlocked, the blueprint story plays first and
			// FinishV2Tutorial follows when it ends; with 9 or more, FinishV2Tutorial plays at
			// once.
			if( ServiceLocator.Get<IPlayerData>().Detail.totalRoomIDUnlocked < 9 )
			{
				ServiceLocator.Get<IGameStory>().ShowStory(StoryName.YouGetBluePrint);
				ServiceLocator.Get<IGameStory>().OnEndMission += OnEndGetBluePrintMisson;
			}
			else
			{
				ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FinishV2Tutorial);
			}
		}
		private void OnEndGetBluePrintMisson(int hashCode) 
		{
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndGetBluePrintMisson;
			// DOTween moves the room HUD scroll content to local y 0 over 1 second, without
			// snapping.
			ServiceLocator.Get<RoomHUDMediator>().view.scrollContent.DOLocalMoveY(0,1,false);
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FinishV2Tutorial);
		}
		private void OnShowActiveAbility()
		{
			//First Time We Use activeability
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnShowActiveAbilities ,OnShowActiveAbility) ;
			// Hides the start-button blink without recycling it.
			battleStartButtonBlink.SetActive( false ) ;

			// Switches the particle and sprite sorting layers of the first active ability (index
			// 0) while its story is shown; the end-of-story handler sets both back to BattleUI.
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<ChangeParticleSortingLayerName>().ChangeSortingLayerName() ;
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<Changetk2dSpriteSortingLayer>().ChangeSpriteSortingLayerName() ;
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeUseActiveAbility);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeUseActiveAbilityMission;

		}
		private void OnEndFirstTimeUseActiveAbilityMission(int hasCode) 
		{
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndFirstTimeUseActiveAbilityMission;
			//reset sorting layer
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<ChangeParticleSortingLayerName>().sortingLayer = SortingLayer.BattleUI ;
			// The layer field has to be assigned before the Change call applies it.
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<ChangeParticleSortingLayerName>().ChangeSortingLayerName() ;
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<Changetk2dSpriteSortingLayer>().sortingLayer = SortingLayer.BattleUI ;
			ServiceLocator.Get<HUDActiveAbilityMediator>().view.activeAbilities[0].gameObject.GetComponent<Changetk2dSpriteSortingLayer>().ChangeSpriteSortingLayerName() ;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnActiveAbilityActive ,OnActiveAbilityActive) ;
			// FirstTimeOpenChestFromBattle ends this step's chain and hands control to the chest
			// step.
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.FirstTimeOpenChestFromBattle ,FirstTimeOpenChestFromBattle) ;
		}
		private void OnActiveAbilityActive() 
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnActiveAbilityActive ,OnActiveAbilityActive) ;
		}
		private void FirstTimeOpenChestFromBattle()
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.FirstTimeOpenChestFromBattle ,FirstTimeOpenChestFromBattle) ;
			// The blinks are only deactivated here; they are recycled in OnFirstWinBattle.
			battleButtonBlink.SetActive( false ) ;
			battleStartButtonBlink.SetActive( false ) ;
			new FirstTimeOpenChestStep().Start() ;
		}
	}
}
