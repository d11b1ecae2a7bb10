/*
 * Forwards the injected speed as the payload of a YoloBoost event on the context dispatcher,
 * leaving the animation to listeners of that event.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class YoloBoostAnimationCommand : Command
{
    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

    [Inject]
    public float speed { get; set; }

    public override void Execute()
    {
        dispatcher.Dispatch(VellaDor.Zombie.Common.GameEvent.YoloBoost, speed);
    }
}
