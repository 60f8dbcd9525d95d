using UnityEngine;

public class TurboBar : MonoBehaviour
{


   
    private int turboCoinCount;


	// Use this for initialization
	void Start () 
	{
        TurboColliderDetector.GetTurboCoinCountEvent += TurboCoinCountEvent;
	}



	// Update is called once per frame
	void Update () 
	{
        // Zero coins gives 1, two give 0.6, five or more give 0.
        gameObject.renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(5, 0, turboCoinCount));
		
	}


    // The event is static, so the handler goes with this bar.
    void OnDestroy()
    {
        TurboColliderDetector.GetTurboCoinCountEvent -= TurboCoinCountEvent;
    }

    void TurboCoinCountEvent(int _countOfCoin)
    {
        Debug.Log(" TurboCoinCountEvent triggered =  "+_countOfCoin);
        turboCoinCount = _countOfCoin;
    }

 

}
