namespace VellaDor.Zombie
{
	/// <summary>
	/// The game's sorting layers, by the names the renderers use.
	/// </summary>
	public enum SortingLayer
	{
		UI,
		TopBar,
		BattleUI,
	}
}
