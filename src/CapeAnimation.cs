/*
 * Sets up two twist clips on the Animation component and provides coroutines that blend each one
 * in. Start puts both clips on layer 1, above layer-0 clips, and gives them Clamp wrap. Each
 * coroutine calls Blend and then waits for that clip's length before it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class CapeAnimation : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        this.animation.wrapMode = UnityEngine.WrapMode.Default;
        this.animation["Twist1"].layer = 1;
        this.animation["Twist2"].layer = 1;
        this.animation["Twist1"].wrapMode = UnityEngine.WrapMode.Clamp;
        this.animation["Twist2"].wrapMode = UnityEngine.WrapMode.Clamp;
    }
    public virtual System.Collections.IEnumerator Animation_Twist1()
    {
        this.animation.Blend("Twist1");
        yield return new UnityEngine.WaitForSeconds(this.animation["Twist1"].clip.length);
    }
    public virtual System.Collections.IEnumerator Animation_Twist2()
    {
        this.animation.Blend("Twist2");
        yield return new UnityEngine.WaitForSeconds(this.animation["Twist2"].clip.length);
    }
    public virtual void Main()
    {
    }
}
