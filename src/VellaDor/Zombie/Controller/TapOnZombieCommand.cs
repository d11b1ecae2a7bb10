/*
 * Handles a tap on a zombie: it counts the tap and shows a tap effect three units above the
 * zombie, which is recycled two seconds later. It runs Kill once the zombie is no longer alive
 * after this tap. Kill credits at most one reward through Credit, which maps the reward type to
 * the gas, diamond or toolbox signal.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
	public class TapOnZombieCommand : Command
	{
		[Inject]
		public IZombie zombie { get; set; }

		[Inject]
		public IRoutineRunner routine { get; set; }

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal { get; set; }
		
		public override void Execute()
		{
			zombie.TotalTap += 1;
			GameObject effFx = ObjectPool.Spawn(ResourceConfig.FXZombieTap, zombie.obj.transform.position + (3f * Vector3.up));
			effFx.SetActive(true);
			routine.StartCoroutine(RecycleEffect(effFx));
			if (!zombie.IsAlive)
			{
				Kill();
			}
		}

		/// <summary>
		/// The killing tap: the zombie dies, drops one of its rewards by their drop rates, counts
		/// in the player's kills and leaves the screen.
		/// </summary>
		void Kill()
		{
			zombie.zombieDieSignal.Dispatch();
			// One roll is walked through the drop rates in order. With rates 0.5 and 0.3 and a
			// roll of 0.6, the first fails, the roll drops to 0.1, and the second reward is
			// credited. A roll at or above the sum of the rates credits nothing.
			float roll = Random.value;
			foreach (Reward reward in zombie.Data.Reward)
			{
				if (roll < reward.DropRate)
				{
					Credit(reward);
					break;
				}
				roll -= reward.DropRate;
			}
			playerData.OtherInfo.LifeTimeZombiesKilled++;
			if (zombie.Data.Type == ZombieType.Fly)
			{
				playerData.OtherInfo.TotalFlyingZombieKilled++;
				dispatcher.Dispatch(GameEvent.KilledFlyingZombie);
			}
			dispatcher.Dispatch(GameEvent.KilledZombie);
			ObjectPool.Recycle(zombie.obj);
		}

		void Credit(Reward reward)
		{
			// Reward types other than these three are credited nothing.
			switch (reward.RewardType)
			{
				case RewardType.Gas:
					changeGasSignal.Dispatch(reward.RewardBonus, true);
					break;
				case RewardType.Diamond:
					changeDiamondSignal.Dispatch(reward.RewardBonus);
					break;
				case RewardType.BlueBox:
					changeToolboxSignal.Dispatch(reward.RewardBonus);
					break;
			}
		}

		public IEnumerator RecycleEffect (GameObject obj)
		{
			yield return new WaitForSeconds(2);
			ObjectPool.Recycle(obj);
		}
	}
}
