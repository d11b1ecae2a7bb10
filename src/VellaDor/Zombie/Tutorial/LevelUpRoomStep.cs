/*
 * The step moves through callbacks that each arm the next one. Start saves the step, caches the
 * first two rooms' data and shows the level-up story. The story's mission end enables and blinks
 * the bottom button, and the button's click moves the blink onto both rooms' level-up buttons. Gas
 * updates then hide each room blink, and leaving Normal state removes the listeners and effects
 * before the upgrade-room step starts. The effects are kept in fields because one callback creates
 * them and a later one removes them.
 */
using System;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	/// <summary>
	/// Tutorial step for levelling up rooms: highlights the bottom level-up button, then the
	/// level-up buttons of the first two rooms, and finishes when the game leaves Normal state.
	/// </summary>
	public class LevelUpRoomStep : ITutorialStep
	{
		IButton levelUpButton;
		GameObject blinkButton;
		GameObject blinkButtonClose;
		GameObject levelUpBlinkRoomOne;
		GameObject levelUpBlinkRoomTwo;
		/// <summary>
		/// Cached in Start so OnChangeGas can compare gas with each room's next upgrade price; the
		/// room collection needs at least two entries.
		/// </summary>
		IRoomData mRoomOneData;
		IRoomData mRoomTwoData;

		#region implemented abstract members of TutorialStep
		public void Finished()
		{
			// The enabled flag for the level-up button is saved before the next step starts.
			ServiceLocator.Get<ButtonEnableData>().levelUpButton = true;
			ServiceLocator.Get<ButtonEnableData>().Save();
			new UpgradeRoomStep().Start();
		}

		public void Start()
		{
			ServiceLocator.Get<UIHUDBottomButtonMediator>().view.ShowOverlayImage(true);
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);

			mRoomOneData = ServiceLocator.Get<RoomViewModelCollection>()[0].model;
			mRoomTwoData = ServiceLocator.Get<RoomViewModelCollection>()[1].model;

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.LevelUp);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		public TutorialStepName StepName {
			get {
				return TutorialStepName.LevelUp;
			}
		}

		#endregion

		void OnEndMission(int mission)
		{
			levelUpButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LevelUp);

			levelUpButton.IsEnable = true;
			// AddOnce means only the first click spawns the room blinks.
			levelUpButton.clickSignal.AddOnce(OnLevelUpButtonClick);

			blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			blinkButton.transform.SetParent(levelUpButton.buttonObj.transform);
			blinkButton.transform.localPosition = new Vector3(0.1f, -0.1f, 0.0f);

			ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LevelUp).IsEnable = true;
			ServiceLocator.Get<ButtonController>().OpenButton(true, ButtonState.Close);
			ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(7.5f, 0.6f);
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnLevelUpButtonClick()
		{
			// When gas is below 70, the step dispatches 70 on the change-gas signal; at 70 or
			// more, gas is left alone.
			if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas < 70)
			{
				ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(70, true);
			}

			levelUpButton.IsEnable = false;
			GameObject btnLevelUpObjRoomOne = ServiceLocator.Get<RoomViewModelCollection>()[0].view.levelUpUI.btnLevelUp.gameObject;
			GameObject btnLevelUpObjRoomTwo = ServiceLocator.Get<RoomViewModelCollection>()[1].view.levelUpUI.btnLevelUp.gameObject;

			levelUpBlinkRoomOne = ObjectPool.Spawn(TutorialResourceConfig.FXRoomLevelUpButtonBlink);
			levelUpBlinkRoomTwo = ObjectPool.Spawn(TutorialResourceConfig.FXRoomLevelUpButtonBlink);

			levelUpBlinkRoomOne.transform.SetParent(btnLevelUpObjRoomOne.transform);
			levelUpBlinkRoomOne.transform.localPosition = Vector3.zero;

			levelUpBlinkRoomTwo.transform.SetParent(btnLevelUpObjRoomTwo.transform);
			levelUpBlinkRoomTwo.transform.localPosition = Vector3.zero;

			// The bottom-button blink goes back to the pool once the room buttons carry their own
			// blinks.
			ObjectPool.Recycle(blinkButton);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas, OnChangeGas);
		}

		void OnChangeGas()
		{
			// Example: with gas at 40 and next prices of 30 and 50, only room two's blink is
			// hidden. This step never reactivates a blink it has hidden.
			if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas < mRoomOneData.NextUpgradePrice)
			{
				levelUpBlinkRoomOne.SetActive(false);
			}
			if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas < mRoomTwoData.NextUpgradePrice)
			{
				levelUpBlinkRoomTwo.SetActive(false);
			}
			// When both room blinks are hidden, the bottom button is re-enabled with a close
			// blink. The null check stops later gas updates from spawning a second one.
			if(!levelUpBlinkRoomOne.activeSelf && !levelUpBlinkRoomTwo.activeSelf && blinkButtonClose == null)
			{
				levelUpButton.IsEnable = true;
				blinkButtonClose = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonCloseBlink);
				blinkButtonClose.transform.SetParent(levelUpButton.buttonObj.transform);
				blinkButtonClose.transform.localPosition = Vector3.zero;
			}
		}

		void OnChangeGameState(IEvent payLoad)
		{
			// The event payload holds the state being left, so the step finishes when the game
			// leaves Normal.
			GameState oldState = (GameState)payLoad.data;

			if (oldState == GameState.Normal)
			{
				// Both listeners are removed before Finished, so no gas or state event reaches
				// this step once the next step is running.
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.ChangeGameState, OnChangeGameState);
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas, OnChangeGas);
				UnityEngine.Object.DestroyImmediate(levelUpBlinkRoomOne);
				UnityEngine.Object.DestroyImmediate(levelUpBlinkRoomTwo);
				ObjectPool.Recycle(blinkButtonClose);

				Finished();
			}
		}
	}
}
