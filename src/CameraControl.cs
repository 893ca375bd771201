using DallaVo;
using UnityEngine;

/// <summary>
/// Orbits the player's camera around the shape at the origin from the touch and key input.
/// </summary>
public class CameraControl : ManagedBehaviour<PuzzleStateMachine>
{
    public Camera activeCamera;
    public Light cameraLight;

    private Vector3 startPosition;
    private Quaternion startRotation;

    public override void OnInitialise(PuzzleStateMachine ownerManager)
    {
        base.OnInitialise(ownerManager);
        startPosition = activeCamera.transform.position;
        startRotation = activeCamera.transform.rotation;
    }

    /// <summary>
    /// Faces away from the shape while a level loads.
    /// </summary>
    public void LookAway()
    {
        activeCamera.transform.rotation = Quaternion.LookRotation(activeCamera.transform.position);
    }

    public void InitialseCamera()
    {
        activeCamera.transform.position = startPosition;
        activeCamera.transform.rotation = startRotation;
    }

    private void Update()
    {
        DetectTouchMovement.Calculate();
        Transform cameraTransform = activeCamera.transform;
        Orbit(cameraTransform.up, DetectTouchMovement.swipeInputX);
        Orbit(cameraTransform.right, -DetectTouchMovement.swipeInputY);
        Orbit(cameraTransform.forward, DetectTouchMovement.turnAngleDelta);
        cameraTransform.position += cameraTransform.forward * DetectTouchMovement.zoomInputDelta;

        // Applied input is used up, so a value left standing does not keep moving the camera.
        DetectTouchMovement.swipeInputX = DetectTouchMovement.swipeInputY = 0;
        DetectTouchMovement.turnAngleDelta = DetectTouchMovement.zoomInputDelta = 0;
    }

    private void Orbit(Vector3 axis, float angle)
    {
        Quaternion turn = Quaternion.AngleAxis(angle, axis);
        activeCamera.transform.position = turn * activeCamera.transform.position;
        activeCamera.transform.rotation = turn * activeCamera.transform.rotation;
    }
}
