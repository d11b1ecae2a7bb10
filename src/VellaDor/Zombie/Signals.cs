using System.Collections.Generic;
using strange.extensions.signal.impl;
using VellaDor.Big;
using VellaDor.Database.Google;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	// The game's signals; each is bound once, so every injection of a signal type gets the same
	// instance, and those bound to a command run it with their values.

	public class ButtonClickSignal : Signal { }

	/// <summary>
	/// A room was tapped: the room and its model.
	/// </summary>
	public class TapSignal : Signal<RoomMediator, IRoomData> { }

	public class CollectGasSignal : Signal<RoomMediator, IRoomData> { }

	public class RoomUnlockSignal : Signal<RoomMediator, IRoomData> { }

	public class RoomUnlockSuccessSignal : Signal<RoomMediator, IRoomData> { }

	public class RoomRevenueCountdownFinishedSignal : Signal<RoomMediator, IRoomData> { }

	/// <summary>
	/// A room levelled up; the flag tells whether it was the last of the levels bought at once.
	/// </summary>
	public class RoomLevelUpSignal : Signal<RoomMediator, IRoomData, bool> { }

	public class UpgradeRoomWithBluePrintSignal : Signal<IRoomData, RoomMediator> { }

	/// <summary>
	/// Gas gained (or spent, when negative), and whether a gain counts towards the earned totals.
	/// </summary>
	public class ChangeGasSignal : Signal<BigDouble, bool> { }

	public class ChangeDiamondSignal : Signal<BigDouble> { }

	public class ChangeSurvivorSignal : Signal<BigDouble> { }

	public class ChangeToolboxSignal : Signal<int> { }

	public class ChangeLuckySpinSignal : Signal<int> { }

	/// <summary>
	/// A weapon or ability card name and the number of cards gained.
	/// </summary>
	public class ChangeQuantityWeaponCardQuantitySignal : Signal<string, int> { }

	/// <summary>
	/// A weapon or ability name and the 1-based room to equip it in.
	/// </summary>
	public class EquipWeaponAndAbilitySignal : Signal<string, int> { }

	/// <summary>
	/// The toolbox reward text and the chance of getting it.
	/// </summary>
	public class ToolboxBonusSignal : Signal<string, float> { }

	/// <summary>
	/// Whether the boost is being restored at start, and its seconds.
	/// </summary>
	public class FogAwayActiveSignal : Signal<bool, int> { }

	public class GetLuckySpinSignal : Signal<bool, int> { }

	public class OpenChestSignal : Signal<ChestType, bool> { }

	public class BuyItemSignal : Signal<ItemData> { }

	public class YoloBoostAnimationSignal : Signal<float> { }

	public class TapOnZombieSignal : Signal<IZombie> { }

	public class AddFacebookFriendFinishedSignal : Signal<List<string>> { }

	public class ViewVideoFinishedSignal : Signal<IAdService> { }

	public class CoffeeTimeActiveSignal : Signal { }

	public class DailyDoubleSignal : Signal { }

	public class FacebookExtendTimeSignal : Signal { }

	public class MovingOnStartSignal : Signal { }

	public class GatherSurvivorSignal : Signal { }

	public class CheckAdsSignal : Signal { }

	public class FirstUnlocked9thRoomSignal : Signal { }

	public class OpenBluePrintBoxSignal : Signal { }

	public class ViewVideoAdSkippedSignal : Signal { }

	public class QuitGameSignal : Signal { }
}
