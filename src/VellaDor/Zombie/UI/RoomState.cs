/*
 * Int enum of room states with explicit values from NormalState 0 to BuildFloorState 6.
 */
namespace VellaDor.Zombie.UI {

	public enum RoomState : int {
		NormalState = 0,
		LevelUpState = 1,
		BluePrintState = 2,
		UnlockedState = 3,
		LockedState = 4,
		FacebookState = 5,
		BuildFloorState = 6
	}
}
