namespace VellaDor.Zombie.Tutorial
{
	/// <summary>
	/// Stories known by their place in the tutorial: Story1 is the first one the game shows.
	/// </summary>
	public static class StoryNameDefine
	{
		public const StoryName Story1 = StoryName.GameIntroduction;
	}
}
