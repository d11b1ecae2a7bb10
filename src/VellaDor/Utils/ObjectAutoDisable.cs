/*
 * Each time the object is enabled, it waits delayTime seconds and then recycles itself into the
 * battle controller's PoolBin.
 */
using System.Collections;
using System.Collections.Generic;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Data;
using UnityEngine;

namespace VellaDor.Utils
{
    public class ObjectAutoDisable : MonoBehaviour
    {
        public float delayTime = 1f;

        public IEnumerator DisableObject()
        {
            yield return new WaitForSeconds(delayTime);
            // The battle controller is looked up only after the delay ends, not when the object is
            // enabled.
            gameObject.Recycle(ServiceLocator.Get<IBattleController>().PoolBin);
        }

        public void OnEnable()
        {
            StartCoroutine(DisableObject());
        }
    }
}
