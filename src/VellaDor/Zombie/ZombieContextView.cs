using strange.extensions.context.impl;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The root of the main scene. Its context binds on waking, so the scene's views find it; the
	/// game starts once every object of the scene is awake. Pausing or quitting saves the game.
	/// </summary>
	public class ZombieContextView : ContextView
	{
		void Awake()
		{
			context = new ZombieContext(this).Start();
		}

		void Start()
		{
			((ZombieContext)context).Launch();
		}

		/// <summary>
		/// A paused app may be closed without coming back, so pausing saves as quitting does. On
		/// coming back, the rooms get what they made meanwhile.
		/// </summary>
		void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				((ZombieContext)context).injectionBinder.GetInstance<QuitGameSignal>().Dispatch();
			}
			else
			{
				var injectionBinder = ((ZombieContext)context).injectionBinder;
				injectionBinder.GetInstance<RoomViewModelCollection>().CreditTimeAway(injectionBinder.GetInstance<IPlayerData>().Detail.pauseTime);
			}
		}

		void OnApplicationQuit()
		{
			((ZombieContext)context).injectionBinder.GetInstance<QuitGameSignal>().Dispatch();
		}
	}
}
