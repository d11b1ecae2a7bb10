using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
	/// <summary>
	/// Spawns the main screen's zombies under the zombie root: walkers at random intervals up to the
	/// number allowed on screen, a flying zombie now and then, and the tutorial's zombie when asked.
	/// A zombie still alive when its time on screen is up leaves; a killed one was released by the
	/// killing tap.
	/// </summary>
	public class ZombieController : IZombieController
	{
		/// <summary>
		/// The name of the tutorial zombie's row in the zombie data.
		/// </summary>
		const string TutorialZombie = "Tutorial";

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public GameObjectRoot root { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		public ZombieConfig zombieData { get; set; }

		IZombie flyingZombie;

		[PostConstruct]
		public void PostConstruct()
		{
			zombieData = JsonConvert.DeserializeObject<ZombieConfig>(Resources.Load<TextAsset>(ResourceConfig.Data_ZombieConfig).text);
			ServiceLocator.Set(this);
			// During the tutorial the zombies wait for its zombie step, which starts them itself.
			dispatcher.AddListener(GameEvent.LoadDataSuccess, () => {
				if (ServiceLocator.Get<TutorialController>().IsDone)
				{
					GenerateZombie();
				}
			});
		}

		public void GenerateTutorialZombie()
		{
			Spawn<TutorialWalker>(zombieData.Zombie.Find(e => e.Name == TutorialZombie));
		}

		public void GenerateZombie()
		{
			routineRunner.StartCoroutine(GenerateWalkers());
			routineRunner.StartCoroutine(GenerateFlyingZombies());
		}

		public void HideFlyingZombie()
		{
			if (flyingZombie != null)
			{
				flyingZombie.obj.SetActive(false);
			}
		}

		public void ShowFlyingZombie()
		{
			if (flyingZombie != null && flyingZombie.IsAlive)
			{
				flyingZombie.obj.SetActive(true);
			}
		}

		IEnumerator GenerateWalkers()
		{
			Dictionary<IZombie, float> leaveTimes = new Dictionary<IZombie, float>();
			float nextTime = Time.time + Random.Range(zombieData.WalkerTimeAppearMin, (float)zombieData.WalkerTimeAppearMax);
			while (true)
			{
				yield return null;
				foreach (IZombie walker in new List<IZombie>(leaveTimes.Keys))
				{
					if (!walker.IsAlive || Time.time >= leaveTimes[walker])
					{
						if (walker.IsAlive)
						{
							Release(walker);
						}
						leaveTimes.Remove(walker);
					}
				}
				if (Time.time >= nextTime && leaveTimes.Count < zombieData.TotalWalkerOnScreen)
				{
					leaveTimes.Add(Spawn<Walker>(Pick(ZombieType.Walker)), Time.time + zombieData.WalkerTimeOnScreen);
					nextTime = Time.time + Random.Range(zombieData.WalkerTimeAppearMin, (float)zombieData.WalkerTimeAppearMax);
				}
			}
		}

		IEnumerator GenerateFlyingZombies()
		{
			while (true)
			{
				yield return new WaitForSeconds(zombieData.FlyingZombieTimeAppear);
				flyingZombie = Spawn<FlyPig>(Pick(ZombieType.Fly));
				yield return new WaitForSeconds(zombieData.FlyingZombieTimeOnScreen);
				if (flyingZombie.IsAlive)
				{
					Release(flyingZombie);
				}
				flyingZombie = null;
			}
		}

		/// <summary>
		/// A zombie of the given type, drawn by the kinds' appear rates.
		/// </summary>
		ZombieData Pick(ZombieType type)
		{
			List<ZombieData> kinds = zombieData.Zombie.FindAll(e => e.Type == type && e.AppearRate > 0);
			float roll = Random.value;
			foreach (ZombieData kind in kinds)
			{
				if (roll < kind.AppearRate)
				{
					return kind;
				}
				roll -= kind.AppearRate;
			}
			return kinds[kinds.Count - 1];
		}

		/// <summary>
		/// Its look is the prefab named by Visual; its mediator attaches as it wakes under the root.
		/// </summary>
		IZombie Spawn<T>(ZombieData data) where T : Walker
		{
			T zombie = ObjectPool.Spawn(data.Visual, root.zombie.transform).GetComponent<T>();
			zombie.Init(data, zombie.gameObject, root.zombie);
			return zombie;
		}

		void Release(IZombie zombie)
		{
			zombie.Destroy();
			ObjectPool.Recycle(zombie.obj);
		}
	}
}
