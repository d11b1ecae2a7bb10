using System.Collections.Generic;
using VellaDor.Utils;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// The player's rank titles, one for every ten levels, with the defaults set in the
	/// constructor. Registers itself with the ServiceLocator once injected.
	/// </summary>
	public class LevelNameData
	{
		public const int LevelsPerName = 10;

		public List<string> Names;

		public LevelNameData()
		{
			Names = new List<string>
			{
				"Rookie",
				"Scavenger",
				"Survivor",
				"Fighter",
				"Ranger",
				"Veteran",
				"Guardian",
				"Commander",
				"Warlord",
				"Legend",
			};
		}

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set<LevelNameData>(this);
		}

		/// <summary>
		/// Levels 1 to 10 get the first title, 11 to 20 the second, and so on; every level past
		/// the last band keeps the last title.
		/// </summary>
		public string ConvertToRealName(int level)
		{
			int index = (level - 1) / LevelsPerName;
			if (index >= Names.Count)
			{
				index = Names.Count - 1;
			}
			return Names[index];
		}
	}
}
