/*
 * A MonoBehaviour whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class FogAwayCountDownView : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
