/*
 * When left or right is set, broadcasts LookSide with 1 for left or 2 for right to this object and
 * its children once, then clears that flag; left goes first.
 */
using UnityEngine;
[System.Serializable]
public class ActivateSider : UnityEngine.MonoBehaviour
{
    public bool left;
    public bool right;
    public virtual void Update()
    {
        if (this.left)
        {
            this.BroadcastMessage("LookSide", 1);
            this.left = false;
        }
        else
        {
            if (this.right)
            {
                this.BroadcastMessage("LookSide", 2);
                this.right = false;
            }
        }
    }
    public virtual void Main()
    {
    }
}
