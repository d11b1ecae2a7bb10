/*
 * Declares coroutine control for battles: the same five start and stop overloads as
 * IRoutineRunner, plus StopAll and a time-scale-independent wait.
 */
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie.Battle {
	public interface IBattleRoutineRunner {
		Coroutine StartCoroutine(IEnumerator method);

		void StartCoroutine(string method);

		void StopCoroutine(string method);

		void StopCoroutine(IEnumerator routine);

		void StopCoroutine(Coroutine routine);

		void StopAll();

		IEnumerator TimeScaleIndependentWaitForSeconds(float seconds);
	}
}
