using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The component on the context view that serves as the game's frame clock.
	/// </summary>
	public class GameLoop : MonoBehaviour, IGameTimer
	{
	}
}
