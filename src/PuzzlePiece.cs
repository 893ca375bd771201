/*
 * Interpolate sets a target, and each frame Update eases the piece a fraction of the remaining gap
 * toward it. Once the piece is within 0.01 units, Update calls the stored action and clears the
 * target. Start turns on depth writing in the renderer's material.
 */
using UnityEngine;
using System;

public class PuzzlePiece : MonoBehaviour
{
    Vector3 interpolationTarget;
    Action completionAction;

    public void Interpolate(Vector3 target, Action completeAction)
    {
        interpolationTarget = target;
        completionAction = completeAction;
    }

    void Start()
    {
        MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
        renderer.material.SetInt("_ZWrite", 1);
    }

    void Update()
    {
        // Vector3.zero doubles as "no target", so a target at the origin is never moved toward.
        if(interpolationTarget != Vector3.zero)
        {
            transform.position = Vector3.Lerp(transform.position, interpolationTarget, Time.deltaTime * 2);
            if(Vector3.Distance(transform.position, interpolationTarget) < 0.01f)
            {
                completionAction();
                interpolationTarget = Vector3.zero;
            }
        }   
    }
}
