/*
 * A command with an empty Execute, so running it changes no state and dispatches nothing.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Utils;
using DG.Tweening;
namespace VellaDor.Zombie.Controller
{
    public class FirstUnlocked9thRoomCommand : Command
    {
        public override void Execute()
        {

        }


    }
}
