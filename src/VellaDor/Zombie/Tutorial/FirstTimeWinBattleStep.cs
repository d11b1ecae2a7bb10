/*
 * Guides the player through the bonus spin after their first battle win. When the story ends,
 * blinks are placed on the win popup's lucky-spin button and the gift popup's spin button. The
 * DoSpinAfterBattle event then hides both blinks and sets IsShowFirstTimeWinBattleStep through
 * Finished.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial
{
    public class FirstTimeWinBattleStep : MonoBehaviour 
    {
        GameObject spinButtonBlink;
        GameObject bonusRewardBlink;
        public void Finished()
        {
            ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowFirstTimeWinBattleStep = true;

        }
        public void Start()
        {
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeWinBattle);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMidssion;
        }

        void OnEndMidssion(int hashCode)
        {
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMidssion;
            spinButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXSpinAfterBattle);
            bonusRewardBlink = ObjectPool.Spawn(TutorialResourceConfig.FXBattleBonusRewardButton);
            // Both blinks are reparented while keeping their world position, so the local position
            // is reset to zero to centre them.
            bonusRewardBlink.transform.parent = ServiceLocator.Get<BattleWinPopup>().openLuckySpinBtn.gameObject.transform;
            bonusRewardBlink.transform.localPosition = Vector3.zero;
            spinButtonBlink.transform.parent = ServiceLocator.Get<BattleBonusGiftPopupMediator>().view.btnDoSpin.gameObject.transform;
            spinButtonBlink.transform.localPosition = Vector3.zero;
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.DoSpinAfterBattle, DoSpinAfterBattle);
        }

        void DoSpinAfterBattle()
        {
            // The listener is removed first so that later spins do not run this step again.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.DoSpinAfterBattle, DoSpinAfterBattle);
            bonusRewardBlink.SetActive(false);
            spinButtonBlink.SetActive(false);
            Finished();
        }
        public TutorialStepName StepName
        {
            get { return TutorialStepName.FirstTimeWinBattle; }
        }
    }
}
