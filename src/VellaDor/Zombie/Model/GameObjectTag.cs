namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// Tags of scene objects the code looks up.
	/// </summary>
	public static class GameObjectTag
	{
		public const string DiamondIcon = "DiamondIcon";
	}
}
