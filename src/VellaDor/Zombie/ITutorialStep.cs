/*
 * Numbers the tutorial steps with explicit byte values from BuildBedroom at 0 to
 * FirstTimeWinBattle at 20, and defines a step with a read-only StepName plus Start and Finished.
 */
namespace VellaDor.Zombie
{
    /// <summary>
    /// Explicit values keep each number fixed even if members are reordered.
    /// </summary>
    public enum TutorialStepName : byte
    {
        BuildBedroom = 0,
        Collect15Gas = 1,
        BuildGardenFloor = 2,
        Collect70Gas = 3,
        LevelUp = 4,
        UpgradeRoom = 5,
        YoloBoost = 6,
        AlmightyFinger = 7,
        KillZombie = 8,
        CoffeeTime = 9,
        AddFriend = 10,
        LuckyWheel = 11,
        MovingOn = 12,
        Survivor = 13,
        BluePrint = 14,
        ManagerIntroduction = 15,
        WorkShopManagerIntroduction = 16,
        FirstTimeOpenChestShop = 17,
        FirstTimeBattle = 18,
        FirstTimeOpenChest = 19,
        FirstTimeWinBattle = 20
	}

    public interface ITutorialStep
    {
        TutorialStepName StepName { get;}

        void Finished();

        void Start();
    }
}
