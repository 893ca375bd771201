/*
 * Each frame the local position is rebuilt from partTransform, so positions set directly on the
 * transform do not last. After InterpolateToPosition, each field eases toward the target until the
 * two positions are within 0.1 units, then the callback runs once.
 */
using System;
using UnityEngine;

/// <summary>
/// This class is the MonoBehvaiour for each of the debris.
/// The Debris generator instantiates copies of the Part prefabs and attaches this.
/// This class manages interpolating between positions.
/// </summary>
public class DebrisPiece : MonoBehaviour
{
    public PartTransform partTransform;
    /// <summary>
    /// Null except while an interpolation runs. While it is null, Update neither rotates nor eases
    /// the piece.
    /// </summary>
    private PartTransform interpolationTarget;
    private Action interpolationCompletionAction;

    public bool isVisible;

    private void Awake()
    {
        this.interpolationTarget = null;
    }

    void Update()
    {
        this.transform.localPosition = this.partTransform.PositionFromPartTransform();

        if (this.interpolationTarget != null)
        {
            // Rotation changes only while interpolating, so it stays at its last value once the
            // target is reached.
            this.transform.localRotation = this.partTransform.rotationWhenPointingAtOrigin();
            this.UpdateInterpolation();
        }
    }

    private void UpdateInterpolation()
    {
        // Each field closes a Time.deltaTime fraction of the remaining gap, so movement slows near
        // the end. At 60 fps, 200 toward 0 becomes about 196.7 after one frame. LerpAngle takes
        // the shorter way across 0/360.
        this.partTransform.distanceFromOrigin = Mathf.Lerp(this.partTransform.distanceFromOrigin, this.interpolationTarget.distanceFromOrigin, Time.deltaTime);
        this.partTransform.angleFromOriginX = Mathf.LerpAngle(this.partTransform.angleFromOriginX, this.interpolationTarget.angleFromOriginX, Time.deltaTime);
        this.partTransform.angleFromOriginY = Mathf.LerpAngle(this.partTransform.angleFromOriginY, this.interpolationTarget.angleFromOriginY, Time.deltaTime);
        this.partTransform.angleFromOriginZ = Mathf.LerpAngle(this.partTransform.angleFromOriginZ, this.interpolationTarget.angleFromOriginZ, Time.deltaTime);
        this.partTransform.rollAmount = Mathf.Lerp(this.partTransform.rollAmount, this.interpolationTarget.rollAmount, Time.deltaTime);

        Vector3 partPosition = this.partTransform.PositionFromPartTransform();
        Vector3 interpolationPosition = this.interpolationTarget.PositionFromPartTransform();

        if (Vector3.Distance(partPosition, interpolationPosition) < 0.1f)
        {
            this.interpolationCompletionAction.Invoke();
            this.interpolationCompletionAction = null;
            this.interpolationTarget = null;
        }
    }

    private bool Approximately(float left, float right)
    {
        float difference = Mathf.Abs(left - right);
        return difference < 2d;
    }

    public void InterpolateToPosition(PartTransform endPartTransform, Action completionAction)
    {
        // A new call replaces any running target, and the earlier callback is then never invoked.
        this.interpolationTarget = endPartTransform;
        this.interpolationCompletionAction = completionAction;
    }
}
