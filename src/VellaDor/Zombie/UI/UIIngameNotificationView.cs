/*
 * Slides a notification banner down into view, holds it and slides it back up. Every target height
 * has topPosition subtracted, the local y of the "UpperCenterAnchor" child read in Awake, so Awake
 * must run before any ShowMessage. Each call kills running tweens on the banner, so a new message
 * restarts the animation instead of queueing it. The second overload also takes positions, timings
 * and an optional icon sprite.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;


namespace VellaDor.Zombie.UI
{
    public class UIIngameNotificationView : View
    {

        #region Field
        private const string CHILD_NAME = "UpperCenterAnchor";
        private const float MIN_POS = 36f;
        private const float MAX_POS = 53f;

        public tk2dTextMesh lbMessage;
        public GameObject notificationObject;

		public tk2dSprite icon;

        public GameObject fogWay;

        public bool isShowedFogAway = false;

        private float topPosition;

        #endregion
        // Use this for initialization
        private void Awake()
        {
            // transform.Find returns null if the child is missing, and reading its position then
            // throws.
            this.topPosition = this.transform.Find(CHILD_NAME).localPosition.y;
        }

        #region Public Method
        public void ShowMessage(string message, float delay = 3.0f)
        {
            notificationObject.SetActive(true);
            notificationObject.transform.DOKill();
            // Starts at local y 45 and drops to MIN_POS - topPosition in 0.5 seconds. After
            // `delay` it rises to MAX_POS - topPosition; with topPosition 20 it drops to 16 and
            // rises to 33.
            notificationObject.transform.localPosition = Vector3.up * 45f;

            lbMessage.text = message;

            notificationObject.transform.DOLocalMoveY(MIN_POS - topPosition, 0.5f).SetEase(Ease.OutBack).OnComplete(()=> {

                notificationObject.transform.DOLocalMoveY(MAX_POS - topPosition, 0.5f).SetDelay(delay).SetEase(Ease.InBack);
            });
        }

		public void ShowMessage(string message, Vector3 startPosition, Vector3 endPosition, float startDelay = 0.2f, float delay = 7.0f, string iconName = "")
        {
            notificationObject.SetActive(true);
            notificationObject.transform.DOKill();

			// A name of one character or fewer hides the icon, so the default empty name shows no
			// icon.
			if(iconName.Length > 1)
			{
				icon.gameObject.SetActive(true);
				icon.SetSprite(iconName);
			}
			else
			{
				icon.gameObject.SetActive(false);
			}


			// The banner is placed at startPosition as given, but both tweens subtract
			// topPosition. Only the y of endPosition is used, and the banner returns to
			// startPosition.y - topPosition.
			notificationObject.transform.localPosition = startPosition;

            lbMessage.text = message;

			notificationObject.transform.DOLocalMoveY(endPosition.y - topPosition, 0.5f).SetDelay(startDelay).SetEase(Ease.OutBack).OnComplete(() => {

				notificationObject.transform.DOLocalMoveY(startPosition.y - topPosition, 0.5f).SetDelay(delay).SetEase(Ease.InBack);
            });
        }
        #endregion
    }
}
