/*
 * Cycles through a set of water objects on any key press. It deactivates all of them, then
 * activates the next one, going back to the first after the last.
 */
using UnityEngine;
[System.Serializable]
public class ChangeWater : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] waters;
    private int currentIndex;
    public virtual void Update()
    {
        if (UnityEngine.Input.anyKeyDown)
        {
            // The index starts at 0 and moves on before it is used, so with three entries it goes
            // 1, 2, 0 on successive presses.
            if (this.currentIndex < this.waters.Length - 1)
            {
                this.currentIndex++;
            }
            else
            {
                this.currentIndex = 0;
            }
            for (int i = 0; i < this.waters.Length; i++)
            {
                this.waters[i].SetActiveRecursively(false);
            }
            this.waters[this.currentIndex].SetActiveRecursively(true);
        }
    }
    public virtual void Main()
    {
    }
}
