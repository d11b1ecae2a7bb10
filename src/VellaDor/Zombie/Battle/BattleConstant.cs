using UnityEngine;

namespace VellaDor.Zombie.Battle
{
	/// <summary>
	/// Battle tuning shared by the weapons and projectiles.
	/// </summary>
	public static class BattleConstant
	{
		/// <summary>
		/// Where a projectile leaves a weapon, relative to the weapon.
		/// </summary>
		public static readonly Vector3 FIRE_POSITION_OFFSET = new Vector3(0f, 1f, 0f);

		/// <summary>
		/// A critical hit deals this many times the damage.
		/// </summary>
		public const float CRITICAL_DAMAGE_FACTOR = 2f;

		public enum CameraShakingType
		{
			LILTE,
			STRONG,
		}
	}
}
