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

		/// <summary>
		/// A boss has this many times the HP, gas and size of its zombie type.
		/// </summary>
		public const float BOSS_FACTOR = 3f;

		/// <summary>
		/// The fortress falls when this many zombies have reached it.
		/// </summary>
		public const int FORTRESS_HEALTH = 3;

		/// <summary>
		/// Battle seconds between two zombies of a sub-wave.
		/// </summary>
		public const float ZOMBIE_SPAWN_INTERVAL = 2f;

		/// <summary>
		/// Where room 1's weapon stands, relative to the fortress gate, high enough for the
		/// curved shots to arc down; each next room stands ROOM_HEIGHT higher.
		/// </summary>
		public static readonly Vector3 WEAPON_POSITION_OFFSET = new Vector3(-5f, 36f, 0f);
		public const float ROOM_HEIGHT = 3f;

		public enum CameraShakingType
		{
			LILTE,
			STRONG,
		}
	}
}
