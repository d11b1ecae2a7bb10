using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI {
    /// <summary>
    /// The toolbox / blueprint popup (GamePopup.BluePrintSystem): a strip of big blueprints, one
    /// per floor, with the box buttons under it, and the congrats screen shown after a box is
    /// opened. Only one of the two shows at a time. ToolBoxPopupMediator drives it.
    /// </summary>
    public class ToolBoxPopupView : View {
        /// <summary>
        /// "Floor" on the strip, the floor name on a floor, or the congrats title.
        /// </summary>
        public tk2dTextMesh lbTitle;

        /// <summary>
        /// Root of the strip screen; hidden while the congrats screen shows.
        /// </summary>
        public GameObject bluePrintViewObject;
        public BluePrintView bluePrintView;

        /// <summary>
        /// The congrats screen with the opened part.
        /// </summary>
        public CongratView congratsObject;
        public CongratsView congratsView;

        /// <summary>
        /// The strip of big blueprints and its buttons and labels.
        /// </summary>
        [Serializable]
        public class BluePrintView {
            /// <summary>
            /// Holds one BluePrintPartView per floor, 35 units apart. Its parent is what scrolls.
            /// </summary>
            public GameObject BluePrintContent;
            /// <summary>
            /// Lets the player drag the strip; sits on BluePrintContent's parent.
            /// </summary>
            public ScrollToolBoxView scrollToolBoxView;
            /// <summary>
            /// Filled by ToolBoxPopupMediator; null until it registers.
            /// </summary>
            [NonSerialized]
            public Dictionary<IRoomData, BluePrintPartView> bluePrinPartViewCollection;

            public tk2dUIItem btnNextRoom;
            public tk2dUIItem btnPreviousRoom;
            /// <summary>
            /// The main button: opens a box, upgrades the floor or builds it.
            /// </summary>
            public tk2dUIItem btnUseNormalPart;
            public tk2dUIItem btnUseUniquePart;
            /// <summary>
            /// Shown in place of the box buttons when the player has no box of either kind.
            /// </summary>
            public tk2dUIItem btnBuyAChest;

            public tk2dTextMesh lbTotalBluePrint;
            public tk2dTextMesh lbTotalUniquePart;
            public tk2dTextMesh lbCompletedText;
            public tk2dTextMesh lbUpgradeOrBuildRoom;
            public tk2dTextMesh lbBuildItOrUpgrade;
            public tk2dTextMesh lbUnlockedPrice;

            /// <summary>
            /// Icon of the main button in its build or upgrade state.
            /// </summary>
            public GameObject buildFloorIconObj;
            /// <summary>
            /// Icon of the main button in its open-a-box state.
            /// </summary>
            public GameObject openABoxIconObj;
        }

        /// <summary>
        /// The button that leaves the congrats screen.
        /// </summary>
        [Serializable]
        public class CongratsView {
            public tk2dUIItem btnAwesome;
        }
    }
}
