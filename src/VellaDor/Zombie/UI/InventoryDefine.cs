/*
 * Byte enum splitting inventory into Weapon (0) and Ability (1).
 */
namespace VellaDor.Zombie.UI
{
	public enum InventoryDefine : byte
	{
		Weapon,
		Ability
	}
}
