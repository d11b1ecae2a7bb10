/*
 * Loads the story configuration from a JSON resource and plays a chosen story as a sequence of
 * character lines in a panel that slides in over a dimmed background. ShowStory looks up the
 * story, raises OnStartMission and shows the first line. Each later background click advances by
 * one line, and after the last line the panel slides out and OnEndMission is raised. mCurrentStory
 * and mCurrentConversationIndex hold the progress that ShowStory and the click handler share.
 * Awake must run before ShowStory, because it loads StoryData, caches the collider and reads
 * topPosition.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
    public class FFGameStory : MonoBehaviour,IGameStory
    {
        public tk2dBaseSprite spCharacter;
        public TMPro.TMP_Text textConversation;
        public tk2dBaseSprite spFadeBG;
        public tk2dUIItem btnBackground;
        public Transform root;
        public Transform textBoxObj;
        public tk2dBaseSprite specialIcon;
        public BoxCollider bgBigCollider;
        public GameObject fadeBG;

        private bool isNextStoryEnable = false;
        private const string CHILD_NAME = "UpperCenterAnchor";
        private const float START_POS = 26;
        private const float END_POS = 70;

        Story mCurrentStory;
        public Story CurrentStory
        {
            get { return mCurrentStory; }
        }

        int mCurrentConversationIndex;
        public int CurrentConversationIndex
        {
            get { return mCurrentConversationIndex; }
        }

        private BoxCollider bgCollider = null;
        private float topPosition;

        private int count = 0;
        public void Init()
        {
            // The text asset is deserialized into StoryConfig, and ShowStory searches its Config
            // list by name.
            StoryData = JsonConvert.DeserializeObject<StoryConfig>(Resources.Load<TextAsset>(ResourceConfig.Data_StoryConfig).text);
            btnBackground.OnClick += OnBackGroundClick;
            // Cached so the start and end animations can turn click input on the background button
            // on and off.
            bgCollider = btnBackground.GetComponent<BoxCollider>();
            root.gameObject.SetActive(false);
			ServiceLocator.Set<IGameStory>(this);
        }

        public void ShowStory(StoryName name)
        {
            fadeBG.SetActive(true);
            // EndStoryAnimation calls the same helper with 0 as the first argument.
            fadeBG.transform.DoFadeIncludeChildren(0.45f, 1f, 0f);
            // Starts at -1 because the pre-increment in ShowNextConversationInCurrentStory then
            // lands on index 0 for the first line.
            mCurrentConversationIndex = -1;
            // Find returns null when no entry has this name, and the method then stops with fadeBG
            // already active.
            mCurrentStory = StoryData.Config.Find(e => e.Name == name);

            if (mCurrentStory != null)
            {
                if (OnStartMission != null)
                {
                    // Listeners get the hash code of the story name, and OnEndMission later
                    // receives the same value for the same story.
                    OnStartMission(mCurrentStory.Name.GetHashCode());
                }
                StartStoryAnimation();
                ShowNextConversationInCurrentStory();
            }
        }

        public System.Action<int> OnStartMission { get; set; }
        public System.Action<int> OnEndMission { get; set; }
        public System.Action<int> OnNextStory { get; set; }

        public StoryConfig StoryData { get; set; }

        void Awake()
        {
            Init();
            // Transform.Find returns null if there is no child with this name, and reading
            // localPosition would then throw.
            topPosition = this.transform.Find(CHILD_NAME).localPosition.y;
        }

        void OnBackGroundClick()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Button, false,.45f);

			// Does nothing once mCurrentStory is null, so a click with no story loaded only plays
			// the sound.
			ShowNextConversationInCurrentStory();
        }

        void StartStoryAnimation()
        {
            textBoxObj.DOPunchRotation(new Vector3(0.25f, 0.25f, 0.25f), 0.4f, 5, 0.6f);
            root.gameObject.SetActive(true);
            // The target is relative to the anchor, so with topPosition 100 the panel moves to y =
            // 26 - 100 = -74.
            root.DOLocalMoveY(START_POS-topPosition, 0.5f).SetEase(Ease.OutBack);
            bgBigCollider.enabled = true;
            bgCollider.enabled = true;
        }

        void EndStoryAnimation()
        {
            fadeBG.transform.DoFadeIncludeChildren(0f, 1f, 0f);
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(DisableFadeGB());
            // With topPosition 100 the panel leaves towards y = 70 - 100 = -30.
            root.DOLocalMoveY(END_POS-topPosition, 0.5f).SetEase(Ease.InBack);
            bgBigCollider.enabled = false;
            bgCollider.enabled = false;
        }

        /// <summary>
        /// Runs on RoutineRunner and deactivates fadeBG one second after the fade-out starts.
        /// </summary>
        IEnumerator DisableFadeGB()
        {
            yield return new WaitForSeconds(1f);

            fadeBG.SetActive(false);
        }

        void ShowNextConversationInCurrentStory()
        {
            if (mCurrentStory == null) return;

            // With 3 lines, indices 0 to 2 are shown on three advances and the fourth advance ends
            // the story. An empty story ends on the very first advance from ShowStory.
            if (mCurrentConversationIndex + 1 >= mCurrentStory.Data.Count)
            {
                EndStoryAnimation();
                
                if (OnEndMission != null)
                {
                    OnEndMission(mCurrentStory.Name.GetHashCode());
                }
            }
            else
            {
                // The shared index is incremented before it is read, so CurrentConversationIndex
                // always points at the line on screen.
                ConversationUnit currentConversation = mCurrentStory.Data[++mCurrentConversationIndex];

                // Message is used as a localization key, not as display text.
                textConversation.text = I2.Loc.ScriptLocalization.Get(currentConversation.Message);

                textBoxObj.DOPunchRotation(new Vector3(0.25f, 0.25f, 0.25f), 0.4f, 5, 0.6f).OnComplete(
                    () =>
                    {
                        textBoxObj.transform.localRotation = Quaternion.identity;
                    });

                textConversation.transform.DOPunchScale(Vector3.one * 0.12f, 0.3f, 5, 0.3f).OnComplete(
                    () =>
                    {
                        textConversation.transform.localScale = Vector3.one;
                    });

                // The sprite name is built from the line's Character value, so a value of 2 gives
                // "character_2".
                spCharacter.SetSprite("character_" + currentConversation.Character);

                if (OnNextStory != null)
                {
                    OnNextStory(mCurrentConversationIndex);
                }

                // The special icon shows only on the second line (index 1) of the Achievement
                // story and is hidden for every other line.
                if (mCurrentConversationIndex == 1 && mCurrentStory.Name == StoryName.Achievement)
                {
                    specialIcon.gameObject.SetActive(true);
                }
                else
                {
                    specialIcon.gameObject.SetActive(false);
                }
            }
        }
    }
}
