/*
 * Starts coroutines and stops them by method name, by enumerator, or by the Coroutine handle that
 * the IEnumerator overload returns.
 */
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie {
    public interface IRoutineRunner {
        Coroutine StartCoroutine(IEnumerator method);
        void StartCoroutine(string method);
        void StopCoroutine(string method);
        void StopCoroutine(IEnumerator routine);
        void StopCoroutine(Coroutine routine);
    }
}
