/*
 * Holds the game's current GameState, which starts at Normal. After injection the instance
 * registers itself in ServiceLocator, so code outside the injector can read or change the state.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

using VellaDor.Zombie.Model;

using VellaDor.Utils;

namespace VellaDor.Zombie
{
	public class GameGlobalState: IGlobalGameState
	{
		private GameState _currentState;
		public GameState currentState
		{
			get{ return _currentState;}
			set{ _currentState = value;}
		}

		[PostConstruct]
		public void PostConstruct() 
		{
            ServiceLocator.Set<GameGlobalState>(this);
		}
		public GameGlobalState()
		{
            currentState = GameState.Normal;
		}
	}
}
