/*
 * Resets the rooms and fills the results popup when a move finishes, then grants the move's chest
 * reward when the popup closes. The MovingOnFinished event starts a coroutine that restores the
 * first room and passes each other room that still has a view to the room pool. It then waits a
 * second, writes the survivor bonus labels and opens the popup. Open calls OpenAllButton(false),
 * the Awesome button calls OpenAllButton() before closing, and Close fires the toolbox bonus and,
 * behind a tutorial flag, the chest roll.
 */
using System.Collections;
using VellaDor.Big;
using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class MovingOnFinishedPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public MovingOnFinishedPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public ToolboxBonusSignal toolBoxBonusSignal { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public OpenChestSignal openChestSignal { get; set; }


        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);

            view.btnAwesome.OnClick += OnAwesomeButtonClick;
            popupController.PopupDict.Add(GamePopup.MovingOnFinish, this);
            gameObject.SetActive(false);
            // RestartMovingOnElementView looks this mediator up here to write lbTotalSurvivors, so
            // this registration must happen before that view's counting coroutine ends.
            ServiceLocator.Set(this);
        }

        private void OnMovingOnFinished()
        {
            // Runs on the shared routine runner rather than on this object, because the popup's
            // GameObject is made inactive at registration and Unity cannot start a coroutine on an
            // inactive object.
            routineRunner.StartCoroutine(MovingOnFinshiedRoutine());
        }

        public IEnumerator MovingOnFinshiedRoutine()
        {
            RoomViewModel roomViewModelFirst = roomViewModelCollection[0];
            roomViewModelFirst.view.ShowCharacter(false);
            roomViewModelFirst.view.normalUI.survivorAnimation.gameObject.SetActive(false);
            roomViewModelFirst.view.normalUI.survivorAnimation.Sprite.scale    = Vector3.one * 0.62f;
            roomViewModelFirst.view.normalUI.survivorAnimation.transform.SetParent(roomViewModelFirst.view.survivorOriginalParent);
            roomViewModelFirst.view.normalUI.survivorAnimation.transform.localPosition = roomViewModelFirst.view.survivorOriginalPosition;
            roomViewModelFirst.view.SetBuildFloorActiveState(true); // for first room
            roomViewModelCollection[0].view.Init(roomViewModelCollection[0].model);
            roomViewModelCollection[0].view.roomMediator.ReCallRegister();
            dispatcher.Dispatch(GameEvent.UpdateGas);

            // Khoi tao lai view cho phong 2 => 5, de spawn tro lai tu dau.
            for (int i = 1; i < roomViewModelCollection.Count; i++)
            {
                // Rooms after the first are handed to RoomPoolManager.SpawnRoom, and their
                // survivor animation goes back to its stored parent, 0.62 scale and original local
                // position. The view reference is cleared last, since the lines above still read
                // through it.
                if (roomViewModelCollection[i].view != null)
                {
                    ServiceLocator.Get<RoomPoolManager>().SpawnRoom(roomViewModelCollection[i].view);
                    roomViewModelCollection[i].view.normalUI.survivorAnimation.Sprite.scale = Vector3.one * 0.62f;
                    roomViewModelCollection[i].view.normalUI.survivorAnimation.transform.SetParent(roomViewModelCollection[i].view.survivorOriginalParent);
                    roomViewModelCollection[i].view.normalUI.survivorAnimation.transform.localPosition = roomViewModelCollection[i].view.survivorOriginalPosition;
                    roomViewModelCollection[i].view = null;
                }
            }

            yield return new WaitForSeconds(1f);
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.MovingNotify, false, 1f);
            if (playerData.Detail.previousSurvivor > 0)
            {
                view.middleLine.gameObject.SetActive(true);
                view.lbPreviousSurvivorBonus.text = (playerData.Detail.previousSurvivor *
                                                     playerData.Bonus.SurvivorProfitBonus * 100).RoundSmall().ConvertToWackyString(2) + " % " + ScriptLocalization.Get("TID_MOVINGON_8");
                // Width is 14.8 units per character, less 11 when the text holds a decimal point.
                // For example, a 20-character label is 296 wide, or 285 with a dot.
                if (view.lbPreviousSurvivorBonus.text.Contains("."))
                {
                    view.middleLine.dimensions = new Vector2(view.lbPreviousSurvivorBonus.text.Length * 14.8f - 11, 2);
                }
                else
                {
                    view.middleLine.dimensions = new Vector2(view.lbPreviousSurvivorBonus.text.Length * 14.8f, 2);
                }
            }
            else
            {
                view.middleLine.gameObject.SetActive(false);
                // Only this branch writes lbTotalSurvivors. When there is a previous survivor
                // count, RestartMovingOnElementView writes the label after its counting animation,
                // as previous + increase = total.
                view.lbTotalSurvivors.text      = playerData.Detail.survivor.ConvertToWackyString(2);
                view.lbPreviousSurvivorBonus.text = string.Empty;
            }
            view.lbTotalSurvivorsBonus.text = (playerData.Bonus.TotalSurivorProfitBonus * 100).RoundSmall().ConvertToWackyString(2) + " % " + ScriptLocalization.Get("TID_MOVINGON_8");
            // The labels are always filled, but the popup opens only after more than one lifetime
            // finished move or while the survivor tutorial step is showing. That tutorial check
            // reads player data through SignalManager rather than the injected playerData.
            if (playerData.OtherInfo.LifeTimeMovingOnFinished > 1 || ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowSurvivorStep) popupController.Open(this);
        }

        /// <summary>
        /// The chest type was picked on the last move: 1 is common and 2 is rare, as PlayerData
        /// reads them back (0 is not rolled yet). After granting, the next chest is rolled.
        /// </summary>
        private void GetRewardChest()
        {
            switch (playerData.Detail.nextMovingRewardChest)
            {
                case 1:
                    openChestSignal.Dispatch(ChestType.Common, false);
                    break;
                case 2:
                    openChestSignal.Dispatch(ChestType.Rare, false);
                    break;
            }
            // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 99 and a
            // rate r gives an r-in-100 chance of rare. A rare roll resets the rate to 5 and a
            // common roll adds 3, so after a rare the odds run 5, 8, 11 and on until the next
            // rare.
            int random = Random.Range(0, 100);
            if (random < playerData.Detail.movingOnRareChestRate)
            {
                playerData.Detail.nextMovingRewardChest = 2;
                playerData.Detail.movingOnRareChestRate = 5;
            }
            else
            {
                playerData.Detail.nextMovingRewardChest = 1;
                playerData.Detail.movingOnRareChestRate += 3;
            }
        }

        private void OnAwesomeButtonClick()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton();
            popupController.CloseCurrentPopup();
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
            toolBoxBonusSignal.Dispatch(ScriptLocalization.Get("TID_TOOLBOXRW_3"), 25);
            // The chest is granted and the next one rolled only while the first-time open-chest
            // tutorial flag is set; otherwise nextMovingRewardChest keeps its value.
            if(playerData.Tutorial.IsShowFirstTimeOpenChest) GetRewardChest();
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.MovingOnFinish;
            }
        }
    }
}
