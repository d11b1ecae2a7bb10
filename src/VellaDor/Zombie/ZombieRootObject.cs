/*
 * Component whose root property exposes the transform of the object it sits on.
 */
using UnityEngine;

namespace VellaDor.Zombie {

    public class ZombieRootObject : MonoBehaviour {

		public Transform root {
			get { return this.transform; }
		}
    }
}
