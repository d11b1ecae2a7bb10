/*
 * Plays an electric sweep when the YoloBoost event fires. The electric object is shown, pushed
 * upward through its Rigidbody2D, stopped after a time that grows with the number of unlocked
 * rooms, and hidden one second later.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Zombie;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;

public class YoloBoostAnimation : MonoBehaviour {
	public GameObject electric;
	private Rigidbody2D rig;
	private IPlayerData playerModel;
	
	/// <summary>
	/// Caches the body and hides the effect before any event arrives.
	/// </summary>
	void Awake() {
		rig= electric.GetComponent<Rigidbody2D>();
		electric.SetActive(false);
	}
	
	void Start()
	{
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.YoloBoost, ElectricMove);
		playerModel = ServiceLocator.Get<SignalManager>().playerData;
	}
	
	void OnDestroy()
	{
		ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.YoloBoost, ElectricMove);
	}
	
	
	public void ElectricMove(IEvent payLoad)
	{
		#region PROPERTIES	
		// The payload must be a boxed float. For example, 4 unlocked rooms at velocity 9 gives (4
		// + 2) * 13.5 / 9 = 9 s.
		float velosity = (float)payLoad.data;
		float time = (playerModel.Detail.totalRoomIDUnlocked + 2) * 13.5f / velosity;
		#endregion
		electric.SetActive(true);
		rig.velocity= new Vector2(0, velosity);
		IEnumerator coroutine = ElectricMoveIE(time);
		// A boost that comes while the last one runs starts over, so the old run cannot stop it.
		StopAllCoroutines();
		StartCoroutine(coroutine);
	}
	
	IEnumerator ElectricMoveIE(float time)
	{
		// Every run restarts from the same local starting point.
		electric.transform.localPosition = new Vector3(0, -43.5f, 0f);
		yield return new WaitForSeconds(time);
		rig.velocity= new Vector2(0, 0);
		yield return new WaitForSeconds(1.0f);
		electric.SetActive(false);
	}
}
