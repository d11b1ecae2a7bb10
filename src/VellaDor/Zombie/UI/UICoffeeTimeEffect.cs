/*
 * Flashing screen-edge overlay for coffee time. Two side sprites are hidden and the instance is
 * registered in ServiceLocator at Start. CoffeeTimeActivated shows and flashes the sprites, and
 * CoffeeTimeFinished fades them out and then hides them.
 */
using VellaDor.Utils;
using DG.Tweening;
using UnityEngine;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public class UICoffeeTimeEffect : MonoBehaviour
    {
        public Gradient gradient;
        public tk2dSprite leftSide;
        public tk2dSprite rightSide;

        void Start()
        {
            leftSide.gameObject.SetActive(false);
            rightSide.gameObject.SetActive(false);
            ServiceLocator.Set(this);
        }

        public void CoffeeTimeFinished()
        {
            // Kills the running flash sequences first, since they target the sprites, so the fade
            // is not overridden.
            leftSide.DOKill();
            rightSide.DOKill();
            leftSide.DOFade(0, 0.4f).SetRecyclable(false);
            rightSide.DOFade(0, 0.4f).SetRecyclable(false).OnComplete(() =>
            {
                leftSide.gameObject.SetActive(false);
                rightSide.gameObject.SetActive(false);
            });
        }

        public void CoffeeTimeActivated()
        {
            Debugger.Log("Coffee time activate ");
            leftSide.gameObject.SetActive(true);
            rightSide.gameObject.SetActive(true);

            DoFlash(leftSide);
            DoFlash(rightSide);
        }

        /// <summary>
        /// Builds a timeline per sprite. First, 30 green yoyo loops of 0.5 seconds run for 15
        /// seconds. At 15 seconds the sprite turns half-transparent white over 0.4 seconds. From
        /// 15.5 seconds, 20 red yoyo loops of 0.4 seconds run until 23.5 seconds.
        /// </summary>
        void DoFlash(tk2dSprite sprite)
        {
            // Each flash starts from a half-transparent dark green.
            sprite.color = new Color(0, 0.5f, 0, 0.5f);
            sprite.StopAllCoroutines();
            // Any earlier tweens on the sprite are removed, so activating again restarts the flash
            // instead of stacking a second timeline.
            sprite.DOKill();
            DOTween.Kill(sprite);

            Sequence mySequence = DOTween.Sequence().SetTarget(sprite);
            mySequence.Insert(0.0f, DOTween.To(() => sprite.color, x => sprite.color = x, Color.green, 0.5f)
                .SetLoops(30, LoopType.Yoyo).SetEase(Ease.Flash).SetRecyclable(false));

            mySequence.Insert(15.0f, DOTween.To(() => sprite.color, x => sprite.color = x, new Color(1f,1,1, 0.5f), 0.4f).SetRecyclable(false));

            mySequence.Insert(15.5f, DOTween.To(() => sprite.color, x => sprite.color = x, Color.red, 0.4f)
                .SetLoops(20, LoopType.Yoyo).SetEase(Ease.Flash).SetRecyclable(false).SetTarget(sprite));

            mySequence.Play().SetRecyclable(false);
        }
    }
}
