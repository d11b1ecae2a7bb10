/*
 * A story overlay that other code reaches through ServiceLocator. It slides a survivor and a text
 * holder in over a half-faded background and shows story text with a punch-scale effect. Start
 * waits one second, hooks background clicks, and shows the next mission only for a player who has
 * not opened the game before. A click advances the story only after the survivor's entrance tween
 * completes, which sets isNextStoryEnable.
 */
using System.Collections;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using DG.Tweening;
using UnityEngine;
using System;

namespace VellaDor.Zombie.UI
{
    public class GameStory : MonoBehaviour
    {
        public Transform Survivor;
        public Transform TextHolder;
        public tk2dSprite fadeBG;
        public TMPro.TMP_Text StoryText;

        public StoryConfig Story;
        public int CurrentMission;
        public int CurrentStory;
        public System.Action<int> OnStartMission;
        public System.Action<int> OnEndMission;
        public System.Action<int> OnNextStory;
        IEnumerator currentRoutine;
        [SerializeField]
        public bool isEnded = false;
        bool isNextStoryEnable = false;

        void Awake()
        {
            // Registered in Awake, so ServiceLocator.Get<GameStory> from other components' Start
            // finds it.
            ServiceLocator.Set(this);
        }

        private IEnumerator Start()
        {
            // Starts as ended; ShowMission sets it back to false.
            isEnded = true;
            yield return new WaitForSeconds(1);
            // The click handler is attached only after the one-second wait, so earlier clicks are
            // ignored.
            fadeBG.GetComponent<tk2dUIItem>().OnClick += OnFadeBGClick;
            if (!ServiceLocator.Get<SignalManager>().playerData.OtherInfo.AlReadyOpenedGame)
            {
                ShowNextMission();
            }
        }

        void OnFadeBGClick()
        {
            if (isNextStoryEnable)
            {
                ShowNextStoryInCurrentMission();
            }
        }

        public void SkipStory()
        {
        }

        public void ShowNextStoryInCurrentMission()
        {
        }

        void EndMissionAnimation()
        {
            Survivor.DOLocalMoveX(-40, 0.6f).SetEase(Ease.InBack);
            TextHolder.DOLocalMoveY(-50, 0.5f).SetEase(Ease.InBack);
            // The background is deactivated only once its fade reaches alpha 0.
            fadeBG.DOFade(0, 0.5f).OnComplete(() => {
                fadeBG.gameObject.SetActive(false);
            });
        }

        void StartMissionAnimation()
        {
            isNextStoryEnable = false;
            fadeBG.gameObject.SetActive(true);
            // Running tweens are killed first so an unfinished exit animation cannot pull the
            // objects back out.
            Survivor.DOKill();
            TextHolder.DOKill();
            fadeBG.DOKill();
            // Clicks advance the story only after this 0.6 s tween completes.
            Survivor.DOLocalMoveX(5, 0.6f).SetEase(Ease.OutElastic, 0.3f, 0.4f).OnComplete(()=> { isNextStoryEnable = true;});
            TextHolder.DOLocalMoveY(-19.75f, 0.5f).SetEase(Ease.OutElastic, 0.3f, 0.4f);
            fadeBG.DOFade(0.5f, 0.5f);
        }

        public void ShowNextMission()
        {
        }

        public void ShowMission(TutorialMission mission)
        {
            isEnded = false;
            // For an int-backed enum GetHashCode returns its value, so a mission whose value is 3
            // gives index 2.
            CurrentMission = mission.GetHashCode() - 1;
            CurrentStory = 0;
            ShowNextMission();
        }

        public void ShowExtraMission()
        {
        }

        public void TextWriter(string text)
        {
            if (currentRoutine != null)
            {
                // The previous routine is stopped so only one routine writes StoryText at a time.
                StopCoroutine(currentRoutine);
            }
            currentRoutine = TextWriteRoutie(text);
            StartCoroutine(currentRoutine);
        }

        IEnumerator TextWriteRoutie(string text)
        {
            int totalLength = text.Length;
            int currentIndex = 0;

            // The whole text is set at once, then punched 0.15 in scale over 0.3 s.
            StoryText.text = text;
            StoryText.transform.DOPunchScale(Vector3.one * 0.15f, 0.3f, 5, 0.3f);
            yield return new WaitForEndOfFrame();
        }
    }
}
