using System.Collections.Generic;
using VellaDor.Utils;
using SWS;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Registers itself for lookup and hands out one of the enemy paths set in the inspector.
    /// </summary>
    public class BattleWavePointManager : MonoBehaviour
    {
        public List<BezierPathManager> pathManager;

        void Awake(){
            ServiceLocator.Set<BattleWavePointManager>(this);
        }

        public BezierPathManager GetRandomPath()
        {
			// The int overload of Random.Range excludes the upper bound, so any index is valid. An
			// empty list throws.
			return pathManager[Random.Range(0, pathManager.Count)];
        }
    }
}
