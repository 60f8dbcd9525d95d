/*
 * Slides its object downward from Start at 3 units per second until a bottom trigger stops it.
 * When SetCoinPlacement picks LEFT or RIGHT, it also tweens the object 8 units to that side over
 * one second. StopTriggerEvent takes the name of the trigger that was reached and stops the
 * matching coroutine. At the bottom trigger it also disables the collider of every direct child
 * and turns on rotation when the chosen path is MIDDLE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PointScanner : MonoBehaviour
{
    BoxCollider _Collider;
    int preTrackpath;
    public COINPLACEMENTPATH currentPlacementPath = COINPLACEMENTPATH.MIDDLE;
    float speed = 3.0f;
    public enum COINPLACEMENTPATH
    {
        LEFT, RIGHT, MIDDLE
    }

    void Start()
    {
        preTrackpath = 0;
        // Started by name so that StopTriggerEvent can stop it with StopCoroutine(string);
        // Translate moves along the object's local axes.
        StartCoroutine("MoveBottomSide");
    }

    public void SetCoinPlacement(COINPLACEMENTPATH _path)
    {
        currentPlacementPath = _path;
        SetRandomPath();
    }

    IEnumerator MoveLeftSide()
    {
        while (true)
        {
            transform.Translate(-Vector3.right * speed * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator MoveRightSide()
    {
        while (true)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator MoveBottomSide()
    {
        while (true)
        {
            transform.Translate(-Vector3.up * speed * Time.deltaTime);
            yield return null;
        }
    }

    void iTweenMoveLeftSide()
    {
        iTween.MoveBy(gameObject, iTween.Hash("x", -8, "time", 1, "oncomplete", "DisableCollider"));
    }

    void iTweenMoveRightSide()
    {
        iTween.MoveBy(gameObject, iTween.Hash("x", 8, "time", 1, "oncomplete", "DisableCollider"));
    }

    void DisableCollider()
    {
    }

    public void StopTriggerEvent(string _objName)
    {
        // The substring checks ignore case and are tested one by one, so a single name can stop
        // several movements.
        if (_objName.ToUpper().Contains("LEFTTRIGGER"))
        {
            StopCoroutine("MoveLeftSide");
        }
        if (_objName.ToUpper().Contains("RIGHTTRIGGER"))
        {
            StopCoroutine("MoveRightSide");
        }
        if (_objName.ToUpper().Contains("BOTTOMTRIGGER"))
        {
            StopCoroutine("MoveBottomSide");
            DisableColliderForChildren(COINPLACEMENTPATH.MIDDLE);
        }
    }

    void SetRandomPath()
    {
        // MIDDLE has no case here, so the object stays where it is.
        switch (currentPlacementPath)
        {
            case COINPLACEMENTPATH.LEFT:
                iTweenMoveLeftSide();
                break;
            case COINPLACEMENTPATH.RIGHT:
                iTweenMoveRightSide();
                break;
        }
    }

    void EnableRotation()
    {
        gameObject.GetComponent<TurboCoinRotationManager>().enabled = true;
    }

    void DisableColliderForChildren(COINPLACEMENTPATH _val)
    {
        if (currentPlacementPath == _val)
        {
            EnableRotation();
        }
        // Enumerating a Transform yields only its direct children, so grandchildren keep their
        // colliders.
        foreach (Transform _child in gameObject.transform)
        {
            _child.gameObject.collider.enabled = false;
        }
    }
}
