/*
 * Turns a flame's three child objects off while its renderer is out of every camera's view, and
 * back on when it is seen. The smoke turns on only if IS_SMOKE_ON is 1.
 */
using UnityEngine;
using System.Collections;

public class FlameCulling : MonoBehaviour 
{
	public GameObject innerCore;
	public GameObject outerCore;
	public GameObject smoke;
	
	void Start ()
	{
		// Starts with everything hidden until Unity reports the renderer visible.
		OnBecameInvisible();
	}

	/// <summary>
	/// Editor menu command: fills these three fields on every FlameCulling in the scene from
	/// children named InnerCore, OuterCore and Smoke.
	/// </summary>
	[ContextMenu("Set")]
	void Set()
	{
		FlameCulling[] flames = FindObjectsOfType<FlameCulling>();
		foreach(FlameCulling flame in flames)
		{
			flame.innerCore = flame.transform.FindChild("InnerCore").gameObject;
			flame.outerCore = flame.transform.FindChild("OuterCore").gameObject;
			flame.smoke = flame.transform.FindChild("Smoke").gameObject;			
		}
	}

	
	void OnBecameInvisible () 
	{
		innerCore.SetActive(false);
		outerCore.SetActive(false);
		smoke.SetActive(false);
	}
	
	void OnBecameVisible () 
	{
		innerCore.SetActive(true);
		outerCore.SetActive(true);
		// The smoke only where the Graphics Quality setting SMOKE ON is saved.
		smoke.SetActive(PlayerPrefs.GetInt("IS_SMOKE_ON") == 1);		
	}
	IEnumerator Disabler()
	{
		while(true)
		{
		}
	}
}
