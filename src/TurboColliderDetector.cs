/*
 * Collects turbo coins the car drives through and spends them on a turbo. A trigger hit on a
 * TurboCoin-tagged object hides the coin, counts it up to five, raises GetTurboCoinCountEvent with
 * the new count and spawns the effects prefab. ApplyTurbo, when coins are held and no turbo is
 * running, schedules DisableTurbo, starts the car's turbo, raises TurboCoinRoot and empties the
 * count. DisableTurbo ends the turbo, turns motion blur off and lowers the root again.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class TurboColliderDetector : MonoBehaviour {
	/// <summary>
	/// Only the number of entries matters; it is capped at noOfCoinForTurbo and emptied when a
	/// turbo fires.
	/// </summary>
	private List<bool> CollectedCoinList;
	public Transform effects;
	public GameObject dustObject;
	/// <summary>
	/// Static, so subscribers hear counts from any instance: the count after each pickup, and 0
	/// after a turbo.
	/// </summary>
	public static event Action<int> GetTurboCoinCountEvent;
	int noOfCoinForTurbo =5;
	// Use this for initialization
	void Start () {
		CollectedCoinList = new List<bool>();
		// dustObject must be assigned in the Inspector because it is hidden on start.
		SetDustObject(false);
	}
	
	private void SetDustObject(bool _Val)
	{
		this.dustObject.SetActive( _Val);
	}
	private void SetMotionBlur(bool _val)
	{
		// Needs a MotionBlur component on the main camera.
		Camera.main.GetComponent<MotionBlur>().enabled = _val;
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The coin is hidden rather than destroyed, so the next lap's clearing of TurboCoinRoot
		// removes it.
		if (other.gameObject.tag == "TurboCoin") {
			DisableCoin(other.gameObject);
			UpdateTurboCoinList();
			StarEffects();
		}
		
	}
	
	void OnTriggeStay(Collider other)
	{
		
	}
	void OnTriggerExit(Collider other)
	{
		
	}
	
	void DisableCoin( GameObject _Obj)
	{
		_Obj.SetActive(false);
	}

	void UpdateTurboCoinList()
	{
		// Once five coins are held, further pickups still hide the coin but neither count nor
		// raise the event.
		if (CollectedCoinList != null && GetCollectedCoinCount() < this.noOfCoinForTurbo) {
			CollectedCoinList.Add (true);
			if (GetTurboCoinCountEvent != null) {
				GetTurboCoinCountEvent.Invoke (GetCollectedCoinCount ());
			}
		}
	}
	
	int IsTurboAvailable()
	{
		if (CollectedCoinList != null) {
						
						return CollectedCoinList.Count;
				}
				return 0;
	}
	
	int GetCollectedCoinCount()
	{
		return CollectedCoinList.Count;
	
	}
	public void StarEffects()
	{
		Instantiate(effects,this.transform.position,this.transform.rotation);
	}

	public void ApplyTurbo()
	{
		// IsInvoking keeps a second ApplyTurbo from stacking while a turbo runs.
		if (IsTurboAvailable () > 0 && !IsInvoking ("DisableTurbo")) {
			// The duration is read before ClearSavedTurboCoin empties the list; for example, three
			// coins give an 8-second turbo.
			Invoke("DisableTurbo",GetCollectedCoinCount()+5);
			gameObject.GetComponent<PlayerCar_Engine>().ApplyTurbo();
			gameObject.SetActive(true);
			SetCoinsReachable(false);
			ClearSavedTurboCoin();
		}
	}
	private void SetCoinsReachable(bool _val)
	{
		GameObject _TurboRoot;
		if (GameObject.Find ("TurboCoinRoot")) {
			_TurboRoot = GameObject.Find ("TurboCoinRoot");
			
			if (_TurboRoot) {
				
				if (_val) {
					_TurboRoot.transform.position = new Vector3 (_TurboRoot.transform.position.x, _TurboRoot.transform.position.y - 100f, _TurboRoot.transform.position.z);
				} else {
					_TurboRoot.transform.position = new Vector3 (_TurboRoot.transform.position.x , _TurboRoot.transform.position.y + 100f, _TurboRoot.transform.position.z);
				}
				
			}
		}
	}
	
	private void DisableTurbo()
	{
		
		gameObject.GetComponent<PlayerCar_Engine>().DisableTurbo();
		SetMotionBlur(false);
		SetCoinsReachable(true);
	}
	private void ClearSavedTurboCoin()
	{
		if (CollectedCoinList != null && GetCollectedCoinCount()>0) {
			
			CollectedCoinList.Clear();
			if (GetTurboCoinCountEvent != null) {
				GetTurboCoinCountEvent.Invoke (GetCollectedCoinCount ());
			}
		}
	}
}
