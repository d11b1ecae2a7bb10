using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Scene roots that commands place objects under; zombie is the object tagged "ZombieRoot".
	/// </summary>
	public class GameObjectRoot
	{
		public GameObject zombie;
	}
}
