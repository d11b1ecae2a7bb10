/*
 * Declares a component whose Start method does nothing.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class GenrateIAPContent : MonoBehaviour
	{
		void Start(){
			
		}
	}
}
