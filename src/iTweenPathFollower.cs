/*
 * Moves its object along an iTween path in an endless linear loop, turning on the y axis to face
 * along the path. The path is picked from the scene name.
 */
using UnityEngine;

public class iTweenPathFollower : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The name check ignores case, and GREEK is tested first. A GREEK scene follows
		// Greek_1_Path with 90-second laps, a GAUL scene follows Greek2Path, and any other scene
		// follows EgyptPath with 150-second laps.
		if (Application.loadedLevelName.ToUpper().Contains("GREEK"))
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("Greek_1_Path"),"time", 90, "loopType", "loop", "easetype", iTween.EaseType.linear, "looktime", 0, "lookahead", 0.05f, 
			                                           "orienttopath", true, "axis", "y"));
		}
		else if (Application.loadedLevelName.ToUpper().Contains("GAUL"))
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("Greek2Path"),"time", 90, "loopType", "loop", "easetype", iTween.EaseType.linear, "looktime", 0, "lookahead", 0.05f,
			                                            "orienttopath", true, "axis", "y"));
		}
		else
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("EgyptPath"),"time", 150, "loopType", "loop", "easetype", iTween.EaseType.linear, "looktime", 0, "lookahead", 0.05f,
			                                            "orienttopath", true, "axis", "y"));
		}
	}
}
