using VellaDor.Utils;

namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// Blows every zombie on the field back along its path by the ability's strength.
	/// </summary>
	public class PushSkill : ISkill {
		private IWeaponAndAbility ability;

		public PushSkill (IWeaponAndAbility ability) {
			this.ability = ability;
		}

		public void ActiveSkill () {
			foreach (BaseZombieEntity zombie in ServiceLocator.Get<IBattleController> ().ZombieCollection) {
				if (zombie.IsAlive) {
					zombie.PushBack (ability.ability);
				}
			}
		}
	}
}
