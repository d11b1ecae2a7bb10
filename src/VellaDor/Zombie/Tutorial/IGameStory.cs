/*
 * Names the story sequences and chest-opening tutorial states, and defines the story player.
 * StoryName uses explicit byte values 0 to 31 and FirstTimeOpenChestState uses int values 0 to 4.
 * IGameStory exposes int callbacks for mission start, mission end and next story, the StoryConfig,
 * and the current story and conversation index.
 */
using System;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Tutorial
{
	using UnityEngine;

    public enum StoryName : byte
    {
        /// <summary>
        /// These numbers do not match TutorialStepName: LevelUp is 1 here but 4 there, so map
        /// between the two by name, not by casting.
        /// </summary>
        GameIntroduction = 0,
        LevelUp = 1,
        Upgrade = 2,
        RadioActive = 3,
        AlmightyFinger = 4,
        Zombie = 5,
        CoffeeTime = 6,
        Friend = 7,
        LuckyWheel = 8,
        MovingOn = 9,
        BluePrint = 10,
        Survivor = 11,
        ManagerIntroduction = 12,
        HireManagerToWorkShop = 13,
        FirstToolBox = 14,
        FirstTimeBattle = 15,
		FirstTimeGetBluePrintPart = 16,
		FirstTimeOpenRoomManagement = 17,
		FirstTimeUpgradeItem = 18,
		UpgradeItemFinish = 19, 
		FirstTimeEquipWeapon = 20,
		FirstTimeEquipActiveAbility = 21,
		FirstTimeEquipPassiveAbility = 22,
		FirstTimeOpenChestShop = 23,
		FirstTimeUseActiveAbility = 24,
		FirstTimeWinBattle = 25,
		EquipMoreWeapon = 26,
		YouGetBluePrint = 27,
		YouGetCards = 28,
		FinishV2Tutorial = 29,
		EquipPassiveInstanceActiveAbility = 30,
		Achievement = 31
    }

    public enum FirstTimeOpenChestState : int
	{
		OpenChestShop = 0,
		EquipWeapon = 1,
		EquipActiveAbility = 2,
		EquipPassiveAbility = 3,
		FirstBattle = 4
    }

    public interface IGameStory {

		Action<int> OnStartMission { set; get; }

		Action<int> OnEndMission { set; get; }

		Action<int> OnNextStory { set;get; }

		StoryConfig StoryData { set;get; }

		void Init();

		void ShowStory(StoryName name);

		Story CurrentStory { get; }

		int CurrentConversationIndex { get; }
    }
}
