using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	/// <summary>
	/// One place for the parts that plain objects (tutorial steps, services, popups) reach through
	/// the ServiceLocator: the context dispatcher, the shared models and the injected signals, the
	/// same instances the commands and mediators get.
	/// </summary>
	public class SignalManager
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModels { get; set; }

		[Inject]
		public IGlobalGameState gameState { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		[Inject]
		public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal { get; set; }

		[Inject]
		public ChangeLuckySpinSignal changeLuckySpinSignal { get; set; }

		[Inject]
		public CollectGasSignal collectGasSignal { get; set; }

		[Inject]
		public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set; }

		[Inject]
		public RoomRevenueCountdownFinishedSignal roomRevenueCountdownFinishedSignal { get; set; }

		[Inject]
		public CoffeeTimeActiveSignal coffeeTimeSignal { get; set; }

		[Inject]
		public FogAwayActiveSignal fogAwayActiveSignal { get; set; }

		[Inject]
		public FacebookExtendTimeSignal facebookExtendTimeSignal { get; set; }

		[Inject]
		public ViewVideoFinishedSignal viewVideoFinishedSignal { get; set; }

		[Inject]
		public BuyItemSignal buyItemSignal { get; set; }

		/// <summary>
		/// The player's progress fetched from the server, while a sync is pending; kept where the
		/// loading screen puts the copy it fetched.
		/// </summary>
		public PlayerDataResponse playerDataResponse
		{
			get { return ServiceLocator.Get<ServerDataResponse>().playerDataResponse; }
			set { ServiceLocator.Get<ServerDataResponse>().playerDataResponse = value; }
		}

		public bool IsUsedMovingOnInThisSession { get; set; }

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set(this);
		}
	}
}
