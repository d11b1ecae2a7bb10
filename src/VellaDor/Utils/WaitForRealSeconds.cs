/*
 * Coroutine yield that waits real seconds measured from realtimeSinceStartup, so Time.timeScale
 * doesn't stretch or pause the wait.
 */
using UnityEngine;

namespace VellaDor.Utils {
	public class WaitForRealSeconds : CustomYieldInstruction {
		float waitTime;

		public WaitForRealSeconds(float time) {
			waitTime = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting {
			get { return Time.realtimeSinceStartup < waitTime; }
		}
	}
}
