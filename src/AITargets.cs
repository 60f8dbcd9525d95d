using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds the track's waypoint list, rebuilt in Awake from this object's child transforms so that
/// the hierarchy order becomes the driving order.
/// </summary>
public class AITargets : MonoBehaviour
{

	private Transform[] transformsInChildren;
    public Transform[] Targets;
    public string LineColor;
	
	private List<Transform> childObjects = new List<Transform>();
	
	void Awake()
	{
        // Runs in Awake so Targets is ready before any car's Start reads it through GetTargets.
        ReadTargets();
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public Transform[] GetTargets()
	{
		return Targets;
	}
	
	void ReadTargets ()
	{
		// GetComponentsInChildren includes this object's own transform, which comes first in the
		// result.
		transformsInChildren = gameObject.GetComponentsInChildren<Transform>();

        int count = 0;
		
		foreach( Transform child in transformsInChildren )
		{
            // Skips that first entry so that only the child waypoints are kept.
            if( count == 0)
            {
                count++;
                continue;
            }
				
			if ( child != null && child.gameObject != null) {
				childObjects.Add(child);
			}       
        }

        // clear the targets set in the scene (resolves a first-frame loading issue)
        Array.Clear(Targets, 0, Targets.Length);

        // Replaces the array set in the inspector, so the waypoint count always equals the number
        // of child transforms.
        Targets = new Transform[childObjects.Count];
		
		for (int i = 0; i < childObjects.Count; ++i)
		{
			Targets[i] = childObjects[i];
		}
		
	}

    //Draws coloured lines between the targets which the AI car should pass, when selected in the editor.
    //This does not serve any functionality to game. Simple GIZMOS to identify in game way points for AI.
    void OnDrawGizmosSelected()
    {
        try
        {
            if(LineColor=="red")
            {
                Gizmos.color = Color.red;
            }
            if(LineColor=="green")
            {
                Gizmos.color = Color.green;
            }
            if(LineColor=="blue")
            {
                Gizmos.color = Color.blue;
            }
            if(LineColor=="white")
            {
                Gizmos.color = Color.white;
            }
            if(LineColor=="black")
            {
                Gizmos.color = Color.black;
            }
            if(LineColor == "yellow")
            {
                Gizmos.color = Color.yellow;
            }

            // Stops at Length - 1 because each step links waypoint i to i + 1; with fewer than two
            // targets nothing is drawn.
            for (int i = 0; i < Targets.Length - 1; i++)
            {
                Gizmos.DrawLine(Targets[i].position, Targets[i + 1].position);
                Gizmos.DrawWireSphere(Targets[i + 1].position, 1f);
            }
        }
        catch
        {
        }
    }
}
