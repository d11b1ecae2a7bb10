/*
 * Holds a zombie's ZombieConfig and coroutine runner, and hides or shows flying zombies.
 */
using VellaDor.Zombie.Common;
using UnityEngine;

namespace VellaDor.Zombie.Controller {
	public interface IZombieController {
		VellaDor.Zombie.Model.ZombieConfig zombieData { get; set; }
		IRoutineRunner routineRunner { get; set; }
		void HideFlyingZombie();
		void ShowFlyingZombie();
	}
}
