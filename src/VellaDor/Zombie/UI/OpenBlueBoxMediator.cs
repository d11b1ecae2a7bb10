using System.Collections.Generic;
using VellaDor.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Mediator of the box opening (GamePopup.OpenBlueBox). It registers itself in ServiceLocator,
    /// where ToolBoxPopupMediator finds it when the player leaves the congrats screen.
    /// </summary>
    public class OpenBlueBoxMediator : EventMediator
    {
        /// <summary>
        /// The pooled effects put on the opened parts while a box result is shown.
        /// </summary>
        public List<GameObject> bluePrintFX = new List<GameObject>();

        public override void OnRegister()
        {
            ServiceLocator.Set(this);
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
    }
}
