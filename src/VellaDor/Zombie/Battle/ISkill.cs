/*
 * Gives every skill a single parameterless ActiveSkill entry point.
 */
namespace VellaDor.Zombie.Battle {
	public interface ISkill {
		void ActiveSkill();
	}
}
