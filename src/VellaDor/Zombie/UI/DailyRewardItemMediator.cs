/*
 * Mediator for the injected daily reward item view; registering it adds no behaviour.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class DailyRewardItemMediator : EventMediator
    {
        [Inject]
        public DailyRewardItemView view { get; set; }

        public override void OnRegister()
        {

        }
    }
}
