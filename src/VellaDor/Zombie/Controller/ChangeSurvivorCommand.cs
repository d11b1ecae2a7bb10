/*
 * Applies a signed change in survivors to the player. A gain records the old count and grows the
 * lifetime gained total. A spend plays a short effect beside the survivor label and grows the used
 * total. Either way, the survivor profit bonus and every room's revenue are recalculated
 * afterwards, and then GameEvent.UpdateSurvivor is dispatched.
 */
using VellaDor.Big;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using System.Collections;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class ChangeSurvivorCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// The signed change. Only a value above 0 takes the gain path; zero and negative values go
        /// through the spend path, effect included.
        /// </summary>
        [Inject]
        public BigDouble amount { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }
        

        public override void Execute()
        {
            if (amount > 0)
            {
                // previousSurvivor keeps the count from before the gain, so after this method the
                // two differ by amount.
                playerModel.Detail.previousSurvivor = playerModel.Detail.survivor;
                try
                {
                    // The BigDouble goes through its string form into a double. If parsing throws,
                    // the lifetime total stays as it was, but the survivor count is still updated
                    // below.
                    playerModel.OtherInfo.TotalSurvivorSinceGameStarted += double.Parse(amount.ToString());
                }
                catch (System.Exception)
                {
                }
                playerModel.Detail.survivor += amount;                
            }
            else
            {
                // The effect is taken from the object pool, and SpawnEffect recycles it after 1.6
                // seconds.
                routineRunner.StartCoroutine(SpawnEffect(ObjectPool.Spawn(ResourceConfig.FXSpendSurvivor)));
                playerModel.Detail.survivor += amount;
                try
                {
                    // amount is negative here, so subtracting it grows the used total.
                    playerModel.OtherInfo.TotalSurvivorUsed -= double.Parse(amount.ToString());
                }
                catch (System.Exception)
                {
                }
                // On a spend, previousSurvivor is set after the change, so it ends up equal to the
                // new count.
                playerModel.Detail.previousSurvivor = playerModel.Detail.survivor;
            }

            // The bonus is updated first and room revenue after it, both from the player model as
            // it now stands.
            playerModel.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus(playerModel);            
            ZombieMath.ReCalculatedAllRoomRevenue(roomViewModelCollection, playerModel);

            dispatcher.Dispatch(GameEvent.UpdateSurvivor);
        }

        private IEnumerator SpawnEffect(GameObject obj)
        {
            // Parents the effect to the survivor label's parent, found through ServiceLocator, and
            // centres it there.
            obj.transform.SetParent(ServiceLocator.Get<PlayerInfoMediator>().playerView.lbSurvivor.transform.parent);
            obj.transform.localPosition = Vector3.zero;
            yield return new WaitForSeconds(1.6f);
            ObjectPool.Recycle(obj);          
        }
    }

}
