using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public class UpdatePopup : MonoBehaviour
    {
        public Transform popup;
		public tk2dBaseSprite fade;

        public tk2dUIItem btnAppStoreLink;
        public tk2dTextMesh  lbInfo;

        public string  text = "A new version of final fortress is available on {0}. Please download the latest version to continue playing.";

        public void Show()
        {
            popup.gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            fade.DOFade(0.95f, 0.3f);

            btnAppStoreLink.OnClick += BtnAppStoreLink_OnClick;

            var appStoreLink = "app store";

            #if UNITY_ANDROID
            appStoreLink = "google play";
            #endif

            lbInfo.text = string.Format(text, appStoreLink);


        }

        void BtnAppStoreLink_OnClick()
        {
            #if UNITY_ANDROID
            Application.OpenURL(ZombieGameConstant.GooglePlayStoreLink);
            #else
            Application.OpenURL(ZombieGameConstant.AppStoreLink);
            #endif
					
        }
    }
}
