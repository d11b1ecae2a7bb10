/*
 * Maps four RarityType values to strings in one static dictionary; indexing with any other value
 * throws KeyNotFoundException.
 */
namespace VellaDor.Database.Google
{
	using System.Collections.Generic;

	public class DatabaseEnum
	{
		public static Dictionary<RarityType, string> raritySprite = new Dictionary<RarityType, string>()
		{
			{RarityType.COMMON, "item_frame_silver"},
			{RarityType.RARE, "item_frame_gold"},
			{RarityType.LEGENDARY, "item_frame_purple"},
			{RarityType.METAL, "metalFrame"},
		};
	}
}
