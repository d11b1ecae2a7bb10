using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The loading scene's context: it makes what the loading screen waits for — the platform's
	/// game service, which registers itself as the social service, the sound engine and the holder
	/// of the progress fetched from the server.
	/// </summary>
	public class LoadingContext : MVCSContext
	{
		public LoadingContext(MonoBehaviour view) : base(view, true)
		{
		}

		protected override void mapBindings()
		{
			injectionBinder.Bind<ISocialService>().ToValue(new GooglePlayService());
			contextView.AddComponent<SoundEngine>();
			ServiceLocator.Set(new ServerDataResponse());
		}
	}

	/// <summary>
	/// The root of the loading scene.
	/// </summary>
	public class LoadingContextView : ContextView
	{
		void Awake()
		{
			context = new LoadingContext(this);
		}
	}
}
