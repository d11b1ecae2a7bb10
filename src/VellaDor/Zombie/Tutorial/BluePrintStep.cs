/*
 * Shows the blueprint story and, once that story ends, waits one second before placing a blinking
 * highlight on the blueprint of room entry 9. The highlight is removed when that room's blueprint
 * button is clicked. Finished is empty, so this step starts no following step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.Tutorial
{
	public class BluePrintStep : ITutorialStep
	{
		GameObject blinkObj;

		public BluePrintStep ()
		{
		}

		#region ITutorialStep implementation

		public void Finished ()
		{
		}

		public void Start ()
		{
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.BluePrint);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			// OnEndMission fires for every story. Only the blueprint story's hash code continues,
			// and any other story leaves the handler subscribed.
			if(hashCode != StoryName.BluePrint.GetHashCode())
			{
				return;
			}

			ServiceLocator.Get<RoutineRunner>().StartCoroutine(CreateEffect());
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		IEnumerator CreateEffect ()
		{		
			yield return new WaitForSeconds(1);
			blinkObj = ObjectPool.Spawn(TutorialResourceConfig.FXBluePrintBlink);
			GameObject bluePrint = ServiceLocator.Get<RoomViewModelCollection>()[9].view.bluePrintState;
			// The click hook is added in the same frame the highlight is spawned, so a click
			// always finds blinkObj set.
			ServiceLocator.Get<RoomViewModelCollection>()[9].view.buildFloorWithBluePrintUI.btnBluePrint.OnClick += OnBluePrintButtonClick;
			blinkObj.transform.SetParent(bluePrint.transform);
			GameUtils.ResetToDefaultValue(blinkObj.transform);
		}

		void OnBluePrintButtonClick ()
		{
			ServiceLocator.Get<RoomViewModelCollection>()[9].view.buildFloorWithBluePrintUI.btnBluePrint.OnClick -= OnBluePrintButtonClick;
			GameObject.DestroyImmediate(blinkObj);
		}

		public TutorialStepName StepName { get { return TutorialStepName.BluePrint; } }

		#endregion
	}
}
