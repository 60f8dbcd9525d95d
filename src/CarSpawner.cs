using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Moves the first carsCount cars to randomly chosen spawn points, each point used at most once.
/// </summary>
public class CarSpawner : MonoBehaviour
{
    public int carsCount;

    public GameObject[] cars;

    public List<int> carsGenerated;

    public Transform[] SpawnPositions;

	void Start () {

		for (int i =0 ; i< carsCount; i++){
			// carsCount must not exceed cars.Length or SpawnPositions.Length; otherwise indexing
			// fails or the retry never finds an unused number.
			carsGenerated.Add(randomSpawnIndex());
			cars[i].transform.position = SpawnPositions[carsGenerated[i]].position;
		}
    }
	
	int randomSpawnIndex () {
		
		// The int overload of Range excludes the upper bound, giving a spawn point index from 0 to
		// SpawnPositions.Length - 1.
		int rand = Random.Range(0,SpawnPositions.Length);
		
		if (carsGenerated.IndexOf(rand) == -1){
			
			return rand;
			
		} else {
			
			// Retries until an unused number comes up, so the last pick may take many attempts.
			return (randomSpawnIndex());
		}
		
	}
}
