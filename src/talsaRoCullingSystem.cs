using UnityEngine;

public class talsaRoCameraMover : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            base.transform.Translate(0f, 0f, 0.1f);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            base.transform.Translate(0f, 0f, -0.1f);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            base.transform.Translate(-0.1f, 0f, 0f);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            base.transform.Translate(0.1f, 0f, 0f);
        }
    }
}

public class talsaRoCullingSystem : MonoBehaviour
{
    public bool disableMeshOnly;
    public bool enabled = true;
    public float distance = 20f;
    public bool dependsOnScale = true;
    public Transform PlayerGO;
    public bool tagMode;
    public string tag = "CullableObject";
    public GameObject[] Objects;

    private void Update()
    {
        if (this.enabled)
        {
                if (this.disableMeshOnly)
                {
                    if (this.dependsOnScale)
                    {
                        foreach (GameObject gameObject in this.Objects)
                        {
                            float num = (((gameObject.transform.localScale.x + gameObject.transform.localScale.y) + gameObject.transform.localScale.z) / 3f);
                            if (Vector3.Distance(this.PlayerGO.position, gameObject.transform.position) <= (this.distance * num))
                            {
                                gameObject.renderer.enabled = true;
                            }
                            else
                            {
                                gameObject.renderer.enabled = false;
                            }
                        }
                    }
                    else
                    {
                        foreach (GameObject gameObject2 in this.Objects)
                        {
                            if (Vector3.Distance(this.PlayerGO.position, gameObject2.transform.position) <= this.distance)
                            {
                                gameObject2.renderer.enabled = true;
                            }
                            else
                            {
                                gameObject2.renderer.enabled = false;
                            }
                        }
                    }
                }
                else if (this.dependsOnScale)
                {
                    foreach (GameObject gameObject3 in this.Objects)
                    {
                        float num3 = (((gameObject3.transform.localScale.x + gameObject3.transform.localScale.y) + gameObject3.transform.localScale.z) / 3f);
                        if (Vector3.Distance(this.PlayerGO.position, gameObject3.transform.position) <= (this.distance * num3))
                        {
                            gameObject3.active = true;
                        }
                        else
                        {
                            gameObject3.active = false;
                        }
                    }
                }
                else
                {
                    foreach (GameObject gameObject4 in this.Objects)
                    {
                        if (Vector3.Distance(this.PlayerGO.position, gameObject4.transform.position) <= this.distance)
                        {
                            gameObject4.active = true;
                        }
                        else
                        {
                            gameObject4.active = false;
                        }
                    }
                }
        }
    }
	void  Start (){
		PlayerGO = Camera.main.transform;
		
		if(tagMode){
			Objects = GameObject.FindGameObjectsWithTag(tag);
		}
	}
}
