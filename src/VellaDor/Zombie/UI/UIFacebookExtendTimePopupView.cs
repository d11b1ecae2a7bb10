/*
 * Holds the payday popup's four labels and its button. SetInfo writes all four texts in one call,
 * and SetCountDown replaces only the countdown text.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class UIFacebookExtendTimePopupView : View
    {
        public tk2dTextMesh lbHeader;
        public tk2dTextMesh lbBtnTitle;
        public tk2dTextMesh lbCountDown;
        public tk2dTextMesh lbMiddleInfo;
        public tk2dUIItem btnAwesome;

        /// <summary>
        /// The four texts are assigned as given, with no localisation or formatting here, so
        /// callers pass finished strings.
        /// </summary>
        internal void SetInfo(string headerText, string btnTitleText, string countDownText, string middleInfoText)
        {
            lbHeader.text = headerText;
            lbBtnTitle.text = btnTitleText;
            lbCountDown.text = countDownText;
            lbMiddleInfo.text = middleInfoText;
        }

        internal void SetCountDown(string countDown){
            lbCountDown.text = countDown;
        }
    }
}
