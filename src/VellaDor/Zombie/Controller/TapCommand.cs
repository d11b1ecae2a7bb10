/*
 * Turns taps on a room into gas and player progress. Each counted tap raises the tap counters and
 * may level the player up. Taps with a tap level above zero also offer a toolbox chance and add
 * per-tap production, scaled up during coffee time, shown by a floating gas effect at the touch
 * point with a tap sound. A static window counts at most ten taps per second, and extra taps in a
 * window are ignored entirely.
 */
using VellaDor.Big;
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
	// Main goal of this command is to calculate gas economic after user taps on the screen
	// Step 1:
	// Calculate the gas player get from each tap
	// Step 2:
	// Send signal to RoomModel and gas UI to notify the changing
	public class TapCommand : Command
	{
		[Inject]
		public RoomMediator roomMediator { get; set; }

		[Inject]
		public IRoomData roomModel { get; set; }

		[Inject]
		public IPlayerData playerModel { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public IGlobalGameConfig globalGameConfig { get; set; }

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public ToolboxBonusSignal toolBoxBonusSignal { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		/// <summary>
		/// These fields are static, so the window start and its count carry over between commands
		/// for the whole run.
		/// </summary>
		static float time = 0f;

		static int numOfTap = 0;
		public override void Execute()
		{
			// The window starts at its first tap and lasts one second inclusive. Taps from 5.0
			// through 5.9 count 1 to 10, an eleventh at 6.0 or earlier returns here, and a tap at
			// 6.05 opens a new window.
			if (Time.time - time > 1f)
			{
				time = Time.time;
				numOfTap = 1;
			}
			else
			{
				if (numOfTap == 10)
				{
					return;
				}
				numOfTap++;
			}
			playerModel.Detail.noOfTap++;
			playerModel.Tap.TotalTapSinceGameStart++;
			playerModel.OtherInfo.LifeTimeTap++;
			// The tap that reaches the level's experience raises the player's level: the bar
			// starts again towards the next level, and the level's diamonds are credited.
			if (playerModel.Detail.noOfTap >= playerModel.Detail.nextLevelExp)
			{
				playerModel.Detail.level++;
				playerModel.Detail.noOfTap = 0;
				playerModel.Detail.nextLevelExp = ZombieMath.NextLevelExp(playerModel.Detail.level + 1, 0);
				FFDiamondConfig diamonds = ServiceLocator.Get<FFDiamondConfig>();
				// Every tenth level gets a different reward: level 20 gets RewardOnEach10Level,
				// and level 21 gets RewardOnEachLevel.
				changeDiamondSignal.Dispatch(playerModel.Detail.level % 10 == 0 ? diamonds.RewardOnEach10Level : diamonds.RewardOnEachLevel);
				dispatcher.Dispatch(GameEvent.PlayerLevelUp);
			}
			// With tap level 0 the counters and experience above have still advanced; only the
			// toolbox chance and gas are skipped.
			if (playerModel.Tap.Level == 0)
			{
				Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SFX_Negative, false, 0.45f);
				return;
			}
#region "Tool box get"
			// The rate sent here is 0.05, far below the 50 sent after a finished video ad.
			toolBoxBonusSignal.Dispatch(I2.Loc.ScriptLocalization.Get("TID_TOOLBOXRW_2"), 0.05f);
#endregion
			BigDouble production = ZombieMath.PerTapProductionBonus(roomModel, playerModel);
			if (playerModel.Bonus.IsCoffeeTimeActivated)
			{
				production *= ZombieGameConstant.CoffeTimeProfitBonus;
			}
			// A production of zero or less spawns no effect and credits no gas.
			if (production > 0)
			{
                GameObject gasEffect = ObjectPool.Spawn(ResourceConfig.GasEffect);
				Vector3 screenPos = UnityEngine.Camera.main.ScreenToWorldPoint(roomMediator.view.roomUI.Touch.position);
				gasEffect.transform.position = screenPos + new Vector3(0f, 3f, 10f);
				gasEffect.transform.SetParent(roomMediator.transform);
				GasEffect gasEffectComponent = gasEffect.GetComponent<GasEffect>();
				gasEffectComponent.SetIcon(IconName.Gas);
				gasEffectComponent.SetText(ZombieMath.ConvertToWackyString(production, 2));
				gasEffectComponent.StartAnimate();
				changeGasSignal.Dispatch(production, true);
                Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SFX_Tap, false, 0.45f);
			}
			else
			{
                Utils.ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SFX_Negative, false, 0.45f);
			}
		}
	}
}
