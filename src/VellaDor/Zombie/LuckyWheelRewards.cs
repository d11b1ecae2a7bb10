/*
 * A plain class that has only an empty constructor and holds no data.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
	public class LuckyWheelRewards
	{
		public LuckyWheelRewards()
		{

		}
	}
}
