using UnityEngine;

public class AICar_TargetCheck : MonoBehaviour
{
    public int PointNumber;
    public float SetSpeed;
    public float MaxSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Allowed speed is 30% above SetSpeed, e.g. SetSpeed 50 gives 65.
        MaxSpeed = SetSpeed + ((SetSpeed * 3) / 10);
    }
}
