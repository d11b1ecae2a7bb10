using UnityEngine;

namespace VellaDor.Zombie.UI {
	public class IAPFadeBackground : MonoBehaviour {
		// Use this for initialization
		void Start () {

		}
	}
}
