/*
 * Holds the spawn-point objects that RandomMatchmaker reads when it starts.
 */
using UnityEngine;

public class SpawnPoints : MonoBehaviour
{
    public GameObject[] spawnPoints;

	void Start ()
    {
	}
	
	void Update ()
    {
	}
}
