/*
 * Waits, polling once per frame, until the game is in BattleLobby and no popup is open, then shows
 * the workshop-manager story. Finished sets no flag, so nothing here records that the step has
 * been seen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial
{
    public class HireManagerToWorkShopStep : ITutorialStep
    {

        public void Finished()
        {

        }
        public void Start()
        {
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(StartRoutine());
        }
        IEnumerator StartRoutine()
        {
            // Both conditions must hold together. A popup left open in the lobby keeps the loop
            // waiting.
            while (ServiceLocator.Get<GameGlobalState>().currentState != GameState.BattleLobby || 
                ServiceLocator.Get<PopupController>().currentPopup !=null) 
            {
                yield return null;
            }
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.HireManagerToWorkShop);
        }

        public TutorialStepName StepName
        {
            get { return TutorialStepName.WorkShopManagerIntroduction; }
        }
    }
}
