using UnityEngine;
using System.Collections;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
	public class TapOnZombieCommand : Command
	{
		[Inject]
		public IZombie zombie { get; set; }

		[Inject]
		public IRoutineRunner routine { get; set; }
		
		public override void Execute()
		{
			zombie.TotalTap += 1;
			// Spawned 3 units above the zombie and recycled 2 seconds later.
			GameObject effFx = ObjectPool.Spawn(ResourceConfig.FXZombieTap, zombie.obj.transform.position + (3f * Vector3.up));
			effFx.SetActive(true);
			routine.StartCoroutine(RecycleEffect(effFx));
		}

		public IEnumerator RecycleEffect (GameObject obj)
		{
			yield return new WaitForSeconds(2);
			ObjectPool.Recycle(obj);
		}
	}
}
