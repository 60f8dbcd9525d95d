/*
 * Holds two components: a camera mover driven by the arrow keys and a distance-based culler.
 * talsaRoCullingSystem compares each object in Objects with PlayerGO every frame while its own
 * enabled field is true. Depending on its flags, it either toggles each object's renderer or
 * activates and deactivates the whole object. With dependsOnScale set, the radius grows with the
 * object's average local scale. With tagMode set, Start fills Objects from a tag.
 */
using UnityEngine;

public class talsaRoCameraMover : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Moves a fixed 0.1 units per frame along local axes, so speed follows frame rate: 6
            // units a second at 60 frames per second.
            transform.Translate(0f, 0f, 0.1f);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(0f, 0f, -0.1f);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(-0.1f, 0f, 0f);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Translate(0.1f, 0f, 0f);
        }
    }
}

public class talsaRoCullingSystem : MonoBehaviour
{
    /// <summary>
    /// When true only the Renderer is toggled, so scripts and colliders keep running; when false
    /// the whole GameObject is activated or deactivated.
    /// </summary>
    public bool disableMeshOnly;
    /// <summary>
    /// Update reads this field, which hides the inherited Behaviour.enabled property, so clearing
    /// it stops culling while the component itself keeps running.
    /// </summary>
    public bool enabled = true;
    /// <summary>
    /// Radius in world units around PlayerGO; an object at exactly this distance stays shown.
    /// </summary>
    public float distance = 20f;
    public bool dependsOnScale = true;
    public Transform PlayerGO;
    public bool tagMode;
    /// <summary>
    /// This field hides the inherited Component.tag; Start searches for its value, not for this
    /// object's own tag.
    /// </summary>
    public string tag = "CullableObject";
    /// <summary>
    /// Filled in the Inspector unless tagMode is set.
    /// </summary>
    public GameObject[] Objects;

    private void Update()
    {
        if (this.enabled)
        {
                if (this.disableMeshOnly)
                {
                    if (this.dependsOnScale)
                    {
                        foreach (GameObject obj in this.Objects)
                        {
                            // With distance 20 and scale (1, 2, 3), the mean scale is 2 and the
                            // radius becomes 40.
                            float averageScale = (((obj.transform.localScale.x + obj.transform.localScale.y) + obj.transform.localScale.z) / 3f);
                            if (Vector3.Distance(this.PlayerGO.position, obj.transform.position) <= (this.distance * averageScale))
                            {
                                // obj.renderer needs a Renderer on the object itself; one on a
                                // child is not used.
                                obj.renderer.enabled = true;
                            }
                            else
                            {
                                obj.renderer.enabled = false;
                            }
                        }
                    }
                    else
                    {
                        foreach (GameObject obj in this.Objects)
                        {
                            if (Vector3.Distance(this.PlayerGO.position, obj.transform.position) <= this.distance)
                            {
                                obj.renderer.enabled = true;
                            }
                            else
                            {
                                obj.renderer.enabled = false;
                            }
                        }
                    }
                }
                else if (this.dependsOnScale)
                {
                    foreach (GameObject obj in this.Objects)
                    {
                        float averageScale = (((obj.transform.localScale.x + obj.transform.localScale.y) + obj.transform.localScale.z) / 3f);
                        if (Vector3.Distance(this.PlayerGO.position, obj.transform.position) <= (this.distance * averageScale))
                        {
                            // Deactivated objects stay in Objects, so they are checked again every
                            // frame and return when the camera comes near.
                            obj.active = true;
                        }
                        else
                        {
                            obj.active = false;
                        }
                    }
                }
                else
                {
                    foreach (GameObject obj in this.Objects)
                    {
                        if (Vector3.Distance(this.PlayerGO.position, obj.transform.position) <= this.distance)
                        {
                            obj.active = true;
                        }
                        else
                        {
                            obj.active = false;
                        }
                    }
                }
        }
    }
	void  Start (){
		// Start replaces any PlayerGO set in the Inspector with the main camera, so distances are
		// measured from the camera.
		PlayerGO = Camera.main.transform;
		
		if(tagMode){
			// FindGameObjectsWithTag returns only active objects, so tagged objects that are
			// inactive at start are never culled or restored.
			Objects = GameObject.FindGameObjectsWithTag(tag);
		}
	}
}
