/*
 * Static helpers that show or hide a popup transform, either instantly or with a DOTween scale or
 * move. Opening centres the popup on x and grows it from half size with an elastic ease. The
 * animated closes deactivate the object only when their tween completes.
 */
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public partial class PopupController
    {
        public static void OpenWithAnimate(Transform popup)
        {
            popup.localScale = Vector3.one * 0.5f;
            popup.localPosition = new Vector3(0, popup.localPosition.y, popup.localPosition.z);
            popup.gameObject.SetActive(true);
            // Killing tweens here stops any close still running, whose OnComplete would otherwise
            // deactivate the popup that was just reopened.
            popup.DOKill();
            popup.DOScale(Vector3.one, 0.6f)
                .SetEase(Ease.OutElastic, 0.06f, 0.36f)
                ;
        }
        public static void OpenWithoutAnimate(Transform popup)
        {
            popup.localScale = Vector3.one;
            popup.gameObject.SetActive(true);
        }

        public static void CloseWithAnimate(Transform popup)
        {
            popup.DOScale(Vector3.one * 1.12f, 0.1f)
                .OnComplete(() => { popup.gameObject.SetActive(false); })
                ;
        }

        public static void CloseWithoutAnimate(Transform popup)
        {
            popup.gameObject.SetActive(false);
        }

        /// <summary>
        /// This overload slides the popup to nextPos instead of scaling it, and deactivates it on
        /// arrival.
        /// </summary>
        public static void CloseWithAnimate(Transform popup, Vector3 nextPos, float time = 0.8f)
        {
            popup.DOLocalMove(nextPos, time)
                .OnComplete(() => { popup.gameObject.SetActive(false); })
                .SetEase(Ease.OutBack, 0.3f, 0.6f)
                ;
        }

        public static void OpenWithAnimate(Transform popup, Vector3 nextPos, float time = 0.8f)
        {
            popup.gameObject.SetActive(true);
            popup.DOKill();
            popup.DOLocalMove(nextPos, time)
                .SetEase(Ease.OutBack, 0.5f, 0.6f)
                ;
        }
    }
}
