/*
 * Lets battle code read and replace one shared AdditionalData object.
 */
namespace VellaDor.Zombie.Battle {
	public interface IBattleGlobalProperties {
		AdditionalData additionalData { get; set; }
	}
}
