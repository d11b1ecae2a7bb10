/*
 * Gives each MonoBehaviour subtype T one shared instance. Awake registers the first instance to
 * wake. Otherwise the getter searches the scene, and if it finds nothing it creates a GameObject
 * with T attached and calls Init on that new object only.
 */
using UnityEngine;

namespace VellaDor.Utils {

	// Singleton Pattern for MonoBeahviour: inherit this if your class you need singleton pattern.

	public class Singleton<T> : MonoBehaviour where T : Singleton<T> {

		private static T m_Instance;

		public static T instance {
			get {
				if (m_Instance == null) {
					m_Instance = FindObjectOfType (typeof(T)) as T;
					// After application quit, onClose stops the getter from creating objects, so
					// it can return null then.
					if (m_Instance == null && !onClose) {
						m_Instance = new GameObject ("*_RequestManager_*", typeof(T)).GetComponent<T>();
						m_Instance.Init ();
					}
				}
				return m_Instance;
			}
		}

		private static bool onClose = false;

		public virtual void Awake () {
			if (m_Instance == null) {
				m_Instance = this  as T;
			}
		}

		public virtual void Init() {}

		private void OnApplicationQuit () {
			m_Instance = null;
			onClose = true;
		}
	}
}
