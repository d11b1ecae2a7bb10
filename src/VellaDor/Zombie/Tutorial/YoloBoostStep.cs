/*
 * Tutorial step that waits 15 seconds, then waits for the game to reach the Normal state, and then
 * shows the RadioActive story. When the story ends, it reveals the FogAway button with a blink
 * effect and listens for two events. The step finishes only when an InGamePopupClose arrives after
 * a ViewVideoFogAwayFinished has been seen. Finished removes both listeners, saves the
 * fogAwayButton flag and starts AlmightyFingerUpgradeStep.
 */
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class YoloBoostStep : ITutorialStep
	{
        private VellaDor.Zombie.IButton yoloBoostButton;
        private GameObject yoloBoostBlinkButtonFX;
        private bool isActiveYoloBoost;


		#region ITutorialStep implementation

		public void Finished ()
		{
            isActiveYoloBoost = false;
            ServiceLocator.Get<ButtonEnableData>().fogAwayButton = true;
            ServiceLocator.Get<ButtonEnableData>().Save();

            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.ViewVideoFogAwayFinished, OnActiveYoloBoost);
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose, OnInGamePopupClose);

            new AlmightyFingerUpgradeStep().Start();
		}

		public void Start ()
		{
            ServiceLocator.Get<TutorialController>().SaveStep(this.GetType().FullName);
            // The coroutine runs on RoutineRunner because this plain class has no MonoBehaviour to
            // start it.
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(Delay());
		}

        IEnumerator Delay()
        {
            yield return new WaitForSeconds(15f);
            // Checks the game state once per frame until it is Normal.
            while (ServiceLocator.Get<GameGlobalState>().currentState!=GameState.Normal)
            {
                yield return null;
            }

            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.RadioActive);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
        }

        void OnEndMission(int hashCode)
        {
            yoloBoostButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.FogAway);
            yoloBoostButton.IsEnable = true;
            yoloBoostButton.Appear(true);
            // AddOnce means only the first click destroys the blink effect.
            yoloBoostButton.clickSignal.AddOnce(OnYoloBoostButtonClick);

            yoloBoostBlinkButtonFX = ObjectPool.Spawn(TutorialResourceConfig.FXYoloBoostButtonBlink);
            yoloBoostBlinkButtonFX.transform.SetParent(yoloBoostButton.buttonObj.transform);
            yoloBoostBlinkButtonFX.transform.ResetToDefaultValue();

            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ViewVideoFogAwayFinished, OnActiveYoloBoost);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
        }

        void OnActiveYoloBoost()
        {
            Debugger.Log("Yolo Boost Active");
            // Only sets a flag, because completion waits for the next popup close.
            isActiveYoloBoost = true;
        }

        void OnInGamePopupClose()
        {
            // Popup closes that come before the video finishes are ignored.
            if(isActiveYoloBoost)
            {
                Debugger.Log("Yolo Boost Finished");
                Finished();
            }
        }

        void OnYoloBoostButtonClick()
        {
            // Destroyed directly rather than returned to the ObjectPool.
            Object.DestroyImmediate(yoloBoostBlinkButtonFX);
        }

		public TutorialStepName StepName {
			get {
				return TutorialStepName.YoloBoost;
			}
		}
        #endregion
	}
}
