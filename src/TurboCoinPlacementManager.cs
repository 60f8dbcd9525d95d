/*
 * Spawns turbo coins along a path made of this object's child transforms, once per lap of the
 * player car. Update polls the lap of the Player-tagged object; on a new lap GenerateRandomCoinPos
 * picks a random starting child and steps through the children at a spacing set by the current
 * level. InitCoinsManager then creates or clears the shared TurboCoinRoot object and spawns a pair
 * of coins at each chosen point. The root is found by name, so TurboColliderDetector moves this
 * same object when a turbo lifts the coins out of reach.
 */
using UnityEngine;
using System;

using System.Collections.Generic;


public class TurboCoinPlacementManager : MonoBehaviour {

	public GameObject coinPrefab;
	private GameObject CoinRoot;
	private int previousCoinStartingPoint;
	/// <summary>
	/// Starts at -1 so the first frame that finds a player on lap 0 or higher spawns coins.
	/// </summary>
	int currentLap = -1;
	int _currentSceneIndex;


	void Start () {

	}
	/// <summary>
	/// Divisor for coin spacing, chosen by the level index stored in PlayerPrefs: 5 for either
	/// Helvetia scene, 8 for Gaul, 20 for Egypt and 12 otherwise; a larger divisor packs the coins
	/// closer together.
	/// </summary>
	int coinDevider(){
		_currentSceneIndex= PlayerPrefs.GetInt ("NEXTLOADINGLEVELNAME");

		if (_currentSceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY||_currentSceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_NIGHT) {
			return 5;
		}else if (_currentSceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_DAY || _currentSceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_NIGHT) {
			return 8;
		} else if (_currentSceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_DAY || _currentSceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT) {
			return 20;
		} else {
			return 12;
		}
	}
	void GenerateRandomCoinPos(){
		List<Transform> coinstartingPoints = new List<Transform>();
		Transform[] targets = ReadTargets(gameObject);
		// Random.Range with ints excludes the maximum, so the start is 7, 8 or 9; the loop rerolls
		// until it differs from the previous lap's start.
		int _coinStartingpoint = UnityEngine.Random.Range (7,10);
		while (previousCoinStartingPoint == _coinStartingpoint) {
			_coinStartingpoint = UnityEngine.Random.Range(7,10);
		}
		previousCoinStartingPoint = _coinStartingpoint;
		// Integer division of the direct child count; for example, 100 children with divisor 5
		// give a step of 20, and in Egypt the step would be 5.
		int coinSeparations =gameObject.transform.childCount/coinDevider() ;

		// The first point is added without a bounds check, so the path needs at least ten
		// descendants.
		coinstartingPoints.Add (targets [_coinStartingpoint]);
		// Points stop five children before the end: 100 children, start 8 and step 20 give points
		// 8, 28, 48, 68 and 88, because 108 is not below 95.
		while (_coinStartingpoint<gameObject.transform.childCount-5)
		{
			_coinStartingpoint+=coinSeparations;
			if (_coinStartingpoint<gameObject.transform.childCount-5 )
			{
				coinstartingPoints.Add(targets[_coinStartingpoint]);
			}
		}
		
		InitCoinsManager(coinstartingPoints);

	}

	private void DeleteChildrenOfGameObject(GameObject _gObj){
		List<GameObject> childObjects = new List<GameObject>();
		// Children are gathered first and destroyed in a second pass; Destroy takes effect at the
		// end of the frame, so old coins remain during the frame in which the new ones spawn.
		foreach (Transform child in _gObj.transform) {
			childObjects.Add (child.gameObject);
		} 
		foreach (GameObject g in childObjects ){
			Destroy( g );
		}
	}

	private void InitCoinsManager (List<Transform> coinsTransform) {
		// When the root already exists, its old coins are cleared and the new ones go under the
		// CoinRoot field set when this component created it.
		if (GameObject.Find ("TurboCoinRoot") == null) {
			CoinRoot = new GameObject("TurboCoinRoot");
			CoinRoot.transform.position = Vector3.zero;
			foreach (Transform _pos in coinsTransform) {
				// Every point gets two coins at the same transform, one with each placement value
				// handed to PointScanner.
				GenerateCoins (_pos, PointScanner.COINPLACEMENTPATH.LEFT);
				GenerateCoins (_pos, PointScanner.COINPLACEMENTPATH.RIGHT);
			}
		} else {
			DeleteChildrenOfGameObject(GameObject.Find ("TurboCoinRoot"));
			foreach (Transform _pos in coinsTransform) {
				GenerateCoins (_pos, PointScanner.COINPLACEMENTPATH.LEFT);
				GenerateCoins (_pos, PointScanner.COINPLACEMENTPATH.RIGHT);
			}
		}



	}


	private void GenerateCoins(Transform _coinPos,PointScanner.COINPLACEMENTPATH _coinPlacement){
		_coinPos.transform.position = new Vector3 (_coinPos.position.x,_coinPos.position.y,_coinPos.position.z);
		// The coin copies the path point's position and rotation; the prefab must carry a
		// PointScanner component.
		GameObject _coin = (GameObject)Instantiate (coinPrefab,_coinPos.transform.position,_coinPos.rotation);
		_coin.transform.parent = CoinRoot.transform;
		// TurboColliderDetector collects only objects with this tag.
		_coin.tag = "TurboCoin";

		_coin.GetComponent<PointScanner>().SetCoinPlacement(_coinPlacement);


	}
	private Transform[] ReadTargets(GameObject _gObject) // This Custom loader is written so that we can access all the child objects
	{
		// GetComponentsInChildren returns the object's own transform first, then all descendants
		// rather than only direct children; the loop skips that first entry, so a root with three
		// children yields three targets.
		Transform[] _tempTransformArray = _gObject.GetComponentsInChildren<Transform>();
		Transform[] targets;
		List< Transform> validTransformList = new List<Transform>();
		int k = 0;
		foreach( Transform t in _tempTransformArray)
		{
			if(k==0)
			{
				k++;
				
			}
			else
			{
				if(t!=null)
				{
					
					if(t.gameObject !=null)
					{
						validTransformList.Add(t);
					}
					
				}
			}
		}
		targets = new Transform[validTransformList.Count];
		for (k=0;k<validTransformList.Count;k++){
			targets[k]=validTransformList[k];
		}
		
		
		return targets;
		
	}
	
	// Update is called once per frame
	void Update () {
		// While a turbo lifts the coin root out of the way, a new lap's coins wait until it is back down.
		if(GameObject.FindWithTag("Player") &&  GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>().GetPlayerCurrentLap() > currentLap && (!CoinRoot || CoinRoot.transform.position == Vector3.zero))
		{
			// The lap is read from PlayerCar_Engine on the Player-tagged object, so each lap
			// number spawns coins only once.
			currentLap = GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>().GetPlayerCurrentLap();
			GenerateRandomCoinPos();
		}
	
	}
}
