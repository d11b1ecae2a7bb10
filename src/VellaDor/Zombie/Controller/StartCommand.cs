/*
 * Prepares the game at launch. It initializes the math helpers, cancels pending notifications,
 * starts two analytics services, attaches a GameLoop to the context view and binds it as
 * IGameTimer, and finds the zombie root by tag. It then connects the ad mediation's video start,
 * finish and skip callbacks to game events. A timestamp 24 hours past now is written and read back
 * into dateTime.CurrentTime, and the ad mediation's InitEvent runs last.
 */
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
	// This command is Entry point of the game
	// This command is fired ONCE in the game
	public class StartCommand : Command
	{
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT)]
		public strange.extensions.context.api.IContext context { get; set; }

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModels { get; set; }

		[Inject]
		public Service.IAdMediation adServices { get; set; }

		[Inject]
		public GameObjectRoot root { get; set; }

		[Inject]
		public ButtonController buttonController { get; set; }

		[Inject]
		public SignalManager signalManager { get; set; }

		[Inject]
		public INotificationService notificationService { get; set; }

		[Inject]
		public AlleyDateTime dateTime { get; set; }

		[Inject]
		public ExtraInformationManager extraInfo { get; set; }

		[Inject]
		public Service.LogActionService logActionService { get; set; }

		public override void Execute()
		{
			ZombieMath.Init();
			notificationService.CancelAllMessage();
			// The analytics services start beside the purchase counters and the action log.
			new VellaDor.Service.GoogleAnalyticsService().Init(ZombieGameConstant.GoogleAnalyticsTrackingCode, true);
			new VellaDor.Service.FluryAnalyticsService().Init(ZombieGameConstant.FlurryApiKey, true);
			var gl = contextView.AddComponent<GameLoop>();
			root.zombie = GameObject.FindGameObjectWithTag("ZombieRoot");
			// ToValue binds this one GameLoop instance, so later injections of IGameTimer receive
			// the component just added.
			injectionBinder.Bind<IGameTimer>().ToValue(gl);
			// Initialize is called before the video callbacks below are registered.
			VellaDor.Utils.ServiceLocator.Get<Service.AdMediation>().Initialize();
			VellaDor.Utils.ServiceLocator.Get<Service.AdMediation>().OnVideoStarted(provider => 
				{
					// Each callback looks up SignalManager at the moment the ad event fires and
					// forwards the provider as the event's payload.
					ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsStarted, provider);
				});
			VellaDor.Utils.ServiceLocator.Get<Service.AdMediation>().OnVideoFinished(provider =>
				{
					ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsFinished, provider);
				});
			VellaDor.Utils.ServiceLocator.Get<Service.AdMediation>().OnVideoSkipped (provider => 
				{
					ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsSkipped, provider);
				} );
			AlleyDateTime.WriteTimestamp(dateTime.Now().AddHours(24));
			dateTime.CurrentTime = AlleyDateTime.ReadTimestamp(dateTime.Now().AddHours(24));
			VellaDor.Utils.ServiceLocator.Get<Service.AdMediation>().InitEvent();
		}
	}
}
