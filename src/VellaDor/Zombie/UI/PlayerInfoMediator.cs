/*
 * Keeps the HUD's level, level progress, gas, survivor and diamond displays in step with the
 * player model, and slides those panels in and out. OnRegister hides the info button, registers
 * this mediator with ServiceLocator and wires the button's click. Almost every other subscription
 * waits for LoadDataSuccess, which first pushes the model's current values to the view. After
 * that, update events re-read the model, and game-state, coffee-time and popup events toggle the
 * small icons and the info button. Moving-on events move the whole view on or off screen, and
 * first-run story events reveal the gas panel.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Tutorial;
using System.Collections;
using VellaDor.Big;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class PlayerInfoMediator : EventMediator, IButton
	{
		[Inject]
		public IPlayerData playerModel { get; set; }
		
		[Inject]
		public PlayerInfoView playerView { get; set; }

		[Inject]
		public RoomLevelUpSignal roomLevelUpdateSignal { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public TapSignal tapSignal { get; set; }
		
		[Inject]
		public IRoutineRunner routinRunner {get; set;}
		
		[Inject]
		public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }
		
		[Inject]
		public IGlobalGameState gameState { get; set; }
		
		[Inject]
        public IPopupController popupController { get; set; }

		public ButtonClickSignal clickSignal { get; set; }
		
		/// <summary>
		/// Holds the real time of the last spend effect, which keeps those effects at least 0.3 s
		/// apart.
		/// </summary>
		public float lastTime = 0;

		/// <summary>
		/// Set to true on register. While it is false, Appear always sends the view off screen.
		/// </summary>
		public bool IsEnable { get; set; }

		public GameObject buttonObj
		{
			get { return gameObject; }
		}

		public override void OnRegister()
		{
			playerView.btnPlayerInfo.gameObject.SetActive(false);

			changeGasSignal.AddListener(OnChangeGas);
			
			// Lets SpawnEffect, and anything else calling ServiceLocator.Get, reach this mediator.
			ServiceLocator.Set(this);
			IsEnable = true;
			
			playerView.btnPlayerInfo.OnClick += () => 
			{
				popupController.Open(GamePopup.PlayerInfo);
				ServiceLocator.Get<ButtonController>().OpenAllButton(false);
			};
			
			// The model is read only after data has loaded, so taps, updates and level-ups are not
			// handled before then.
			dispatcher.AddListener(GameEvent.LoadDataSuccess, () => 
			{
                tapSignal.AddListener(OnPlayerTapOnRoom);
				playerView.SetLevel(playerModel.Detail.level.ToString());
				playerView.SetGas(ZombieMath.ConvertToWackyString(playerModel.Detail.gas));
				playerView.SetSurvivor(ZombieMath.ConvertToWackyString(playerModel.Detail.survivor));
				playerView.SetDiamond(ZombieMath.ConvertToWackyString(playerModel.Detail.diamond));
                // The 1.0f factor forces float division. For example, 30 taps against a next-level
                // requirement of 120 gives a bar of 0.25.
                playerView.SetProgressBar(playerModel.Detail.noOfTap * 1.0f / playerModel.Detail.nextLevelExp);
				
				
				// At level 1 the diamond panel stays hidden until the first level-up; at any later
				// level it is shown at once.
				if (playerModel.Detail.level == 1)
				{
					dispatcher.AddListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
				}
				else
				{
					ShowDiamondButton();
				}
				
				// On a first run the gas panel waits for the story to reveal it. Otherwise it
				// moves straight to its shown position in 0.1 s.
				if (!playerModel.OtherInfo.AlReadyOpenedGame)
				{
					ServiceLocator.Get<IGameStory>().OnStartMission += StartMission;
					ServiceLocator.Get<IGameStory>().OnNextStory += OnNextStory;
				}
				else
				{
					playerView.lbGas.transform.parent.DOLocalMoveX(38f, 0.1f); 
				}

				dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
				
				dispatcher.AddListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);

				dispatcher.AddListener(GameEvent.UpdateDiamond, OnUpdateDiamond);
				
				dispatcher.AddListener(GameEvent.PlayerLevelUp, OnLevelUp);
				
				dispatcher.AddListener(GameEvent.MovingOnStart, OnGatherSurvivor);

                dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);

                dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);

                dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);

                dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);

                dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
				
				dispatcher.AddListener(GameEvent.InGamePopupOpen, () =>
				{
					playerView.smallDiamonIcon.gameObject.SetActive(false);
					playerView.smallSurvivorIcon.gameObject.SetActive(false);
					playerView.btnPlayerInfo.gameObject.SetActive(false);
				});
				
				// Closing a popup restores the icons only in the Normal state, so they stay hidden
				// while any other state is active.
				dispatcher.AddListener(GameEvent.InGamePopupClose, () =>
				{
					if (gameState.currentState == GameState.Normal)
					{
                        playerView.smallDiamonIcon.gameObject.SetActive(true);
						playerView.smallSurvivorIcon.gameObject.SetActive(true);
						playerView.btnPlayerInfo.gameObject.SetActive(true);
					}
				});
			});
		}
		
		
		void OnChangeGas(BigDouble nextGas, bool status)
		{
			// Only spending, which is a negative amount, plays the effect. Because
			// realtimeSinceStartup ignores time scale, a burst of spends within 0.3 s shows a
			// single effect.
			if (nextGas < 0 && Time.realtimeSinceStartup - lastTime > 0.3f)
			{
				lastTime = Time.realtimeSinceStartup;
				routinRunner.StartCoroutine(SpawnEffect(ObjectPool.Spawn(ResourceConfig.FXSpendGas)));
			}
		}
		
        /// <summary>
        /// Parents a pooled effect under the gas panel, keeps it there for 1.6 s and then returns
        /// it to the pool.
        /// </summary>
        IEnumerator SpawnEffect(GameObject obj)
		{
			PlayerInfoMediator playerInfoMediator = ServiceLocator.Get<PlayerInfoMediator>();
			obj.transform.SetParent(playerInfoMediator.playerView.lbGas.transform.parent);
			obj.transform.localPosition = Vector3.zero;
			
			yield return new WaitForSeconds(1.6f);
			
			ObjectPool.Recycle(obj);
		}		

        private void OnChangeGameState(IEvent payload)
        {
            // The payload is unboxed as a byte, so the event must carry a boxed byte; any other
            // boxed type throws InvalidCastException.
            GameState state = (GameState)((byte)payload.data);

            if (state == GameState.Normal)
            {
                playerView.smallDiamonIcon.gameObject.SetActive(true);
                playerView.smallSurvivorIcon.gameObject.SetActive(true);
                playerView.btnPlayerInfo.gameObject.SetActive(true);
            }
            else
            {
                playerView.btnPlayerInfo.gameObject.SetActive(false);
                playerView.smallDiamonIcon.gameObject.SetActive(false);
                playerView.smallSurvivorIcon.gameObject.SetActive(false);
            }
        }

		/// <summary>
		/// This one-shot listener is added only at level 1 and removes itself after showing the
		/// diamond panel.
		/// </summary>
		void OnPlayerLevelUp()
		{
			ShowDiamondButton();
			dispatcher.RemoveListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
		}
		
		void Start()
		{
			
		}
		
		public void ShowDiamondButton()
		{
			playerView.lbDiamond.transform.parent.DOLocalMoveY(-51f, 0.6f).SetEase(Ease.OutSine);
		}
		
		public void ShowGasButton()
		{
			playerView.lbGas.transform.parent.DOLocalMoveX(38f, 0.6f).SetEase(Ease.OutSine, 0.2f, 0.2f);
		}

		public void ShowSurvivorButton()
		{
			playerView.lbSurvivor.transform.parent.DOLocalMoveY(-55f, 0.5f).SetEase(Ease.OutSine, 0.2f, 0.3f);
		}

		public void ShowInfoButton()
		{
			playerView.btnPlayerInfo.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// In Story1, step 1 reveals the gas panel and marks the game as already opened, so later
		/// loads skip this story wiring.
		/// </summary>
		void OnNextStory(int nextStory)
		{
			if (ServiceLocator.Get<IGameStory>().CurrentStory.Name == StoryNameDefine.Story1)
			{
				if (nextStory == 1)
				{
					ShowGasButton();
					playerModel.OtherInfo.AlReadyOpenedGame = true;
				}
			}
		}


		/// <summary>
		/// Mission 1 subscribes OnEndMission; any other mission number unsubscribes this handler.
		/// </summary>
		void StartMission(int i)
		{			
			if (i == 1)
				ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
			else
				ServiceLocator.Get<IGameStory>().OnStartMission -= StartMission;
		}

		void OnEndMission(int mission)
		{
			if (mission == 1)
				ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

        private void OnCoffeeTimeActivated()
        {
            playerView.smallDiamonIcon.gameObject.SetActive(false);
            playerView.smallSurvivorIcon.gameObject.SetActive(false);
        }

        private void OnCoffeeTimeFinished()
        {
            playerView.smallDiamonIcon.gameObject.SetActive(true);
            playerView.smallSurvivorIcon.gameObject.SetActive(true);
        }

        private void OnMovingOnDiscard()
        {
            Appear(true);
        }

        private void OnMovingOnFinished()
        {
            Appear(true);
        }

        void OnGatherSurvivor()
        {
            Appear(false);
        }

        /// <summary>
        /// The shown local Y is -9 + 5.1 = -3.9 and the hidden one is 15. A request to show while
        /// IsEnable is false still hides the view.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn && IsEnable)
            {
                playerView.transform.DOLocalMoveY(-9f + 5.1f, 0.6f).SetEase(Ease.OutBack, 0.4f, 0.3f);
            }
            else
            {
                playerView.transform.DOLocalMoveY(15f, 0.6f).SetEase(Ease.OutBack, 0.4f, 0.3f);
            }
        }

		void OnUpdateGas(IEvent payload)
		{
			playerView.SetGas(ZombieMath.ConvertToWackyString(playerModel.Detail.gas));
		}
		
		void OnUpdateDiamond()
		{
			playerView.SetDiamond(ZombieMath.ConvertToWackyString(playerModel.Detail.diamond));
		}
		
		void OnUpdateSurvivor()
		{
			playerView.SetSurvivor(ZombieMath.ConvertToWackyString(playerModel.Detail.survivor));
		}
		
        void OnPlayerTapOnRoom(RoomMediator view, IRoomData model)
        {
			playerView.SetProgressBar(playerModel.Detail.noOfTap * 1.0f/ playerModel.Detail.nextLevelExp);
        }
        
		/// <summary>
		/// A new level restarts the bar at zero and updates the level label with its bounce.
		/// </summary>
		void OnLevelUp()
		{
			playerView.SetProgressBar(0);
			playerView.SetLevel(playerModel.Detail.level.ToString());
		}

		public override void OnRemove()
		{
			
		}

		public override void OnEnabled()
		{

		}
	}
}
