/*
 * MonoBehaviour that stores a tracking ID; its Awake and Start are empty.
 */
using UnityEngine;
using VellaDor.Service;

public class GoogleConversionTracking : MonoBehaviour
{
	public string trackingID = "YOUR_CONVERSION_ID";

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
}
