using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    public class ProjectileFactory
    {
        public ProjectileFactory()
        {
     
        }

        /// <summary>
        /// Spawns from the pool by prefab name under the projectile folder. A prefab without a
        /// BaseProjectile returns null.
        /// </summary>
        public static BaseProjectile CreateProjectTile(string name, Transform parent,Vector3 position){
			return ObjectPool.Spawn(BattlePrefabName.PROJECTILE_FOLDER + name, parent, position).GetComponent<BaseProjectile>();
        }

		/// <summary>
		/// This overload takes the prefab object directly instead of a name.
		/// </summary>
		public static BaseProjectile CreateProjectTile(GameObject prefab, Transform parent,Vector3 position){
			return ObjectPool.Spawn(prefab, parent, position).GetComponent<BaseProjectile>();
		}
        
    }
}
