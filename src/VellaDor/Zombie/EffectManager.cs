using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Effects that outlive the command that started them; roomUnlockFX is the building effect of
	/// the room being unlocked.
	/// </summary>
	public class EffectManager
	{
		public GameObject roomUnlockFX;
	}
}
