using System;
using System.Collections;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Where the player is in the tutorial. Once the rooms are made it starts the main chain of
	/// steps, or resumes it at the step saved last; the side steps start when the game reaches
	/// them, once.
	/// </summary>
	public class TutorialController
	{
		/// <summary>
		/// The step name saved once the whole chain has been played.
		/// </summary>
		const string Done = "Done";

		/// <summary>
		/// The main chain in TutorialStepName order, so a step's place is its number.
		/// </summary>
		static readonly string[] MainSteps =
		{
			typeof(BuildBedRoomStep).FullName,
			typeof(Collect15GasStep).FullName,
			typeof(BuildGardenFloorStep).FullName,
			typeof(Collect70GasStep).FullName,
			typeof(LevelUpRoomStep).FullName,
			typeof(UpgradeRoomStep).FullName,
			typeof(YoloBoostStep).FullName,
			typeof(AlmightyFingerUpgradeStep).FullName,
			typeof(KillZombieStep).FullName,
			typeof(CoffeTimeStep).FullName,
			Done,
		};

		public static readonly string YoloBoostStepSaveName = typeof(YoloBoostStep).FullName;

		public static readonly string KillZombieStepSaveName = typeof(KillZombieStep).FullName;

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public ISaveGame saveGame { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		/// <summary>
		/// Whether the whole tutorial has been played, as the saved progress says.
		/// </summary>
		public bool IsDone
		{
			get { return playerData.Tutorial.IsDone; }
			set { playerData.Tutorial.IsDone = value; }
		}

		/// <summary>
		/// Whether a tutorial story is on the screen now.
		/// </summary>
		public bool IsInTutorial { get; set; }

		/// <summary>
		/// The TutorialStepName number of the step reached.
		/// </summary>
		public int currentIndex { get; set; }

		/// <summary>
		/// Set to 0 when a step hands the player back the main screen.
		/// </summary>
		public float timeFromLastTutorial { get; set; }

		/// <summary>
		/// Called when the last step of the tutorial ends.
		/// </summary>
		public Action OnTutorialFinished;

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set(this);
			dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
			// The first chest's tutorial waits in the battle lobby, so the battle button opens.
			dispatcher.AddListener(GameEvent.OpenShopChestTutorial, () => dispatcher.Dispatch(GameEvent.BattleUnlocked));
			dispatcher.AddListener(GameEvent.MovingOnUnlocked, () => new MovingOnStep().Start());
			dispatcher.AddListener(GameEvent.FirstUnlocked9thRoom, OnFirstUnlocked9thRoom);
			dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
			OnTutorialFinished += OnFinished;
		}

		/// <summary>
		/// Saves the step reached, so that a restart resumes there.
		/// </summary>
		public void SaveStep(string stepName)
		{
			currentIndex = Array.IndexOf(MainSteps, stepName);
			saveGame.Save(stepName, SaveGameKeyManager.TUTORIAL_STEP);
		}

		public void SaveShowSurvivorUpgrade()
		{
			saveGame.Save(true, SaveGameKeyManager.TUTORIAL_STEP_SURVIVOR);
		}

		void OnLoadDataSuccess()
		{
			IGameStory story = ServiceLocator.Get<IGameStory>();
			story.OnStartMission += hashCode => IsInTutorial = true;
			story.OnEndMission += hashCode => IsInTutorial = false;
			string step = saveGame.Load<string>(SaveGameKeyManager.TUTORIAL_STEP) ?? MainSteps[0];
			if (IsDone || step == Done)
			{
				currentIndex = Array.IndexOf(MainSteps, Done);
				routineRunner.StartCoroutine(StartLuckyWheelStep());
				return;
			}
			currentIndex = Array.IndexOf(MainSteps, step);
			// The zombies start when the tutorial's zombie dies, so a chain resumed past it starts them.
			if (currentIndex > (int)TutorialStepName.KillZombie)
			{
				ServiceLocator.Get<ZombieController>().GenerateZombie();
			}
			((ITutorialStep)Activator.CreateInstance(Type.GetType(step))).Start();
		}

		void OnFinished()
		{
			routineRunner.StartCoroutine(StartLuckyWheelStep());
			if (!playerData.OtherInfo.IsShowedManagerInstruction)
			{
				playerData.OtherInfo.IsShowedManagerInstruction = true;
				new ManagerIntroductionStep().Start();
			}
			if (!playerData.OtherInfo.IsShowedWorkShopManagerInstruction)
			{
				playerData.OtherInfo.IsShowedWorkShopManagerInstruction = true;
				new HireManagerToWorkShopStep().Start();
			}
		}

		/// <summary>
		/// The lucky wheel button leaves its first tap to the lucky wheel step. It waits a frame
		/// for the button to take its place.
		/// </summary>
		IEnumerator StartLuckyWheelStep()
		{
			yield return null;
			if (playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton)
			{
				new LuckyWheelStep().Start();
			}
		}

		void OnFirstUnlocked9thRoom()
		{
			if (!playerData.Tutorial.IsShowBluePrintStep)
			{
				playerData.Tutorial.IsShowBluePrintStep = true;
				new BluePrintStep().Start();
			}
		}

		/// <summary>
		/// The first move's survivors lead to the survivor upgrade step.
		/// </summary>
		void OnMovingOnFinished()
		{
			if (!saveGame.Exists(SaveGameKeyManager.TUTORIAL_STEP_SURVIVOR))
			{
				new SurvivorUpgradeStep().Start();
			}
		}
	}
}
