using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Scene objects that effects fly to; the gas icon of the top bar is where collected gas goes.
	/// </summary>
	public class GameRoot : MonoBehaviour
	{
		public static GameObject gasRootIcon;

		public GameObject gasIcon;

		void Awake()
		{
			gasRootIcon = gasIcon;
		}
	}
}
