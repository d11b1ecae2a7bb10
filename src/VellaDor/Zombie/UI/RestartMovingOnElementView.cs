/*
 * Animates the car and the survivor-gain notice for the moving-on element. PreStartMoving and
 * StartMoving tween the car left and turn on its FX and a looping engine sound when the tween
 * starts. PreStartMoving also stops that sound and calls RoomHUDMediator.PutSurvivorIntoCar when
 * it ends, while StartMoving leaves the sound for the mediator's finish tween to stop. The
 * counting coroutine fills the finished popup's total label once it ends.
 */
using System.Collections;
using VellaDor.Big;
using VellaDor.Utils;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class RestartMovingOnElementView : View
    {
        public GameObject car;
        public tk2dSprite carIcon;
        public Animation survivorNotify;
        public tk2dTextMesh survivorIncreseNumber;
        public GameObject wheelEffect;
        public AnimationCurve carMoveCurve;
        public GameObject carFX;
        internal AudioSource runningSource = null;

        [Inject]
        public IPlayerData playerData { get; set; }

        public void PreStartMoving()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SurviorRun, false, 1f);
            // Moves to x = -20 over 1 s after a 0.5 s delay; the wheel effect below turns on right
            // away, before the delay runs out.
            car.transform.DOLocalMoveX(-20, 1f)
                   .SetDelay(0.5f)
                   .SetEase(Ease.OutSine)
                   .OnComplete(() =>
                   {
                       carFX.SetActive(false);
                       wheelEffect.SetActive(false);
                       ServiceLocator.Get<RoomHUDMediator>().PutSurvivorIntoCar();
                       runningSource.Stop();
                   })
                   .OnStart(() =>
                   {
                       carFX.SetActive(true);
                       runningSource = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CarRuning, true, 1f);
                   });

            wheelEffect.SetActive(true);

        }

        public void StartMoving()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SurviorRun, false, 1f);
            // Moves to x = -37 over 5 s; neither the wheel effect nor the engine sound is turned
            // off on completion.
            car.transform.DOLocalMoveX(-37, 5f)
                   .SetDelay(0.5f)
                   .SetEase(Ease.OutSine)
                   .OnComplete(() =>
                   {
                       carFX.SetActive(false);
                   })
                   .OnStart(() =>
                   {
                       carFX.SetActive(true);
                       runningSource = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CarRuning, true, 1f);
                   });

            wheelEffect.SetActive(true);
        }

        public void DoWheelEffectIE(float duration)
        {
            var coroutine = WheelEffectIE(duration);
            StartCoroutine(coroutine);
        }

        /// <summary>
        /// Each call runs its own coroutine, so with overlapping calls the effect is hidden when
        /// the earliest one ends.
        /// </summary>
        private IEnumerator WheelEffectIE(float duration)
        {
            wheelEffect.SetActive(true);
            yield return new WaitForSeconds(duration);
            wheelEffect.SetActive(false);
        }

        public void DoIncreaseSurvivorNumberIE(BigDouble increaseValue)
        {
            var coroutine = IncreaseSurvivorNumberIE(increaseValue);
            StartCoroutine(coroutine);
        }

        private IEnumerator IncreaseSurvivorNumberIE(BigDouble increaseValue)
        {
            yield return new WaitForSeconds(2);
            // Subtracting the object's own x places it at world x = 0 while keeping its y and z.
            survivorNotify.gameObject.transform.position -= new Vector3(survivorNotify.gameObject.transform.position.x, 0, 0);
            survivorNotify.Play("IncreaseSurvivor_Popup");
            survivorIncreseNumber.text = "+ 0";
            BigDouble currentValue = 0;
            yield return new WaitForSeconds(1);
            // Counts up in 100 steps of one hundredth each, 0.05 s apart, so about 5 s in all. A
            // gain of 250 is shown as + 2.5, + 5 and on up to + 250.
            BigDouble increaseSapce = increaseValue / 100 ;
            for (int i = 0; i < 100; i++)
            {
                yield return new WaitForSeconds(0.05f);
                currentValue += increaseSapce;
                survivorIncreseNumber.text = "+ " + currentValue.RoundSmall().ConvertToWackyString(2);
            }
            string increaseNumber = survivorIncreseNumber.text;
            // Reaches the finished popup through ServiceLocator, where its mediator registered
            // itself, and writes previous + gain = total.
            ServiceLocator.Get<MovingOnFinishedPopupMediator>().view.lbTotalSurvivors.text = playerData.Detail.previousSurvivor.ConvertToWackyString(2) + " " + increaseNumber + " = " + playerData.Detail.survivor.ConvertToWackyString(2);
            yield return new WaitForRealSeconds(1);
            survivorNotify.Play("IncreaseSurvivor_Popup_Disable");
        }
    }
}
