using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Mediator of the box opening (GamePopup.OpenBlueBox). It registers itself in ServiceLocator,
    /// where ToolBoxPopupMediator finds it when the player leaves the congrats screen. Whatever
    /// opened the box, it shows the part a floor got on the blueprint popup's congrats screen.
    /// </summary>
    public class OpenBlueBoxMediator : EventMediator, IPopupView
    {
        [Inject]
        public OpenBlueBoxView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public OpenBluePrintBoxSignal openBluePrintBoxSignal { get; set; }

        /// <summary>
        /// The pooled effects put on the opened parts while a box result is shown.
        /// </summary>
        public List<GameObject> bluePrintFX = new List<GameObject>();

        public override void OnRegister()
        {
            ServiceLocator.Set(this);
            popupController.PopupDict.Add(GamePopup.OpenBlueBox, this);
            view.btnOpen.OnClick += openBluePrintBoxSignal.Dispatch;
            dispatcher.AddListener(GameEvent.OpenBluePrintBox, OnOpenBluePrintBox);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The floor's last part is the one just given: it opens on the floor's big blueprint, and
        /// on the congrats screen with its effect, beside the parts the floor already held.
        /// </summary>
        private void OnOpenBluePrintBox(IEvent payLoad)
        {
            int roomID = (int)payLoad.data;
            IRoomData room = roomViewModelCollection.Find(e => e.model.Info.ID == roomID).model;
            int newPart = room.BluePrint.Data[room.BluePrint.TotalBluePrint - 1];
            ToolBoxPopupMediator toolBox = ServiceLocator.Get<ToolBoxPopupMediator>();
            toolBox.OpenPart(newPart, room);
            toolBox.OpenWithBluePrintBox(roomID);

            CongratView congrats = toolBox.view.congratsObject;
            int partCount = roomID <= 9 ? 3 : room.UnlockCondition.BlueprintNumber;
            BluePrintPartView parts = partCount == 8 ? congrats.partEight : partCount == 6 ? congrats.partSix : partCount == 4 ? congrats.partFour : congrats.partThree;
            parts.gameObject.SetActive(true);
            parts.SetMainPart(roomID);
            for (int part = 1; part <= partCount; part++)
            {
                if (part != newPart && room.BluePrint.Data.Contains(part))
                    parts.OpenPart(part, roomID);
                else
                    parts.GetPartByID(part).gameObject.SetActive(false);
            }
            bluePrintFX.Add(parts.OpenPartWithFX(newPart, roomID));
        }

        /// <summary>
        /// Returns the effects of the last box result to the pool.
        /// </summary>
        public void RecycleBluePrintFX()
        {
            for (int i = 0; i < bluePrintFX.Count; i++)
            {
                ObjectPool.Recycle(bluePrintFX[i]);
            }
            bluePrintFX.Clear();
        }

        public void Open()
        {
            view.lbTotalToolBox.text = "x" + playerData.Detail.toolbox.ToString();
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get { return GamePopup.OpenBlueBox; }
        }
    }
}
