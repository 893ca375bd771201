/*
 * Calculate turns this frame's touches and the A/D keys into static turn, pinch, zoom and swipe
 * values that other code reads. While SetInteration(false) is in effect, Calculate leaves every
 * value as it was.
 */
using UnityEngine;

/// <summary>
/// This class detects touch movements.
/// </summary>
public class DetectTouchMovement : MonoBehaviour
{
    static float pinchTurnRatio = Mathf.PI / 2;
    const float minTurnAngle = 0.0f;

    const float pinchRatio = 1;
    const float minPinchDistance = 0.1f;

    const float panRatio = 1;
    const float minPanDistance = 0.1f;

    static bool InputBlocked = false;

    public static float turnAngleDelta;
    public static float turnAngle;
    public static float pinchDistanceDelta;
    public static float pinchDistance;
    public static float swipeInputX;
    public static float swipeInputY;
    public static float zoomInputDelta;

    public static void Calculate()
    {
        if (!InputBlocked)
        {
            // Pinch and turn reset on each call, but swipe values do not and keep their last
            // value.
            pinchDistance = pinchDistanceDelta = 0;

            turnAngle = turnAngleDelta = 0;

            // two finger touching
            if (Input.touchCount == 2)
            {
                // Store both touches.
                Touch touchZero = Input.touches[0];
                Touch touchOne = Input.touches[1];

                // Find the position in the previous frame of each touch.
                if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
                {
                    turnAngle = Angle(touchZero.position, touchOne.position);
                    var turnAngleDeltaUnclamped = Angle(touchZero.position - touchZero.deltaPosition, touchOne.position - touchOne.deltaPosition);
                    // DeltaAngle gives the shortest signed change, so 350 to 10 degrees is 20, not
                    // -340. With minTurnAngle at 0, any nonzero change is scaled by pi/2, so 20
                    // becomes about 31.4.
                    turnAngleDelta = Mathf.DeltaAngle(turnAngleDeltaUnclamped, turnAngle);
                    if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                    {
                        turnAngleDelta *= pinchTurnRatio;
                    }

                    pinchDistance = Vector2.Distance(touchZero.position, touchOne.position);
                    var pinchDistancePrevious = Vector2.Distance(touchZero.position - touchZero.deltaPosition, touchOne.position - touchOne.deltaPosition);
                    pinchDistanceDelta = pinchDistance - pinchDistancePrevious;
                    // Changes of 0.1 pixels or less count as no pinch. Zoom is 0.05 of the delta,
                    // so a 40 pixel spread gives 2.
                    if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
                    {
                        pinchDistanceDelta *= pinchRatio;
                    }
                    else
                    {
                        pinchDistance = pinchDistanceDelta = 0;
                    }
                }
            }

            // A and D keys for rotation.
            if (Input.GetKey(KeyCode.A))
            {
                turnAngleDelta = 1.0f;
            }

            if (Input.GetKey(KeyCode.D))
            {
                // D is checked after A, so holding both keys gives -1. Either key replaces any
                // touch turn.
                turnAngleDelta = -1.0f;
            }

            // send inputs to the camera
            zoomInputDelta = pinchDistanceDelta * 0.05f;

            // Swipe needs exactly one touch and mouse button 0 held. The movement is halved.
            if (Input.touchCount > 0 && Input.touchCount < 2 && Input.GetMouseButton(0))
            {
                swipeInputX = Input.GetTouch(0).deltaPosition.x * 0.5f;
                swipeInputY = Input.GetTouch(0).deltaPosition.y * 0.5f;
            }
        }
    }

    public static void SetInteration(bool interactable)
    {
        InputBlocked = !interactable;
    }

    /// <summary>
    /// Gives the counterclockwise angle of pos1 to pos2 from +x, in the range [0,360). The cross
    /// product's z equals -from.y, so (0,-1) gives 360-90 = 270.
    /// </summary>
    static float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        var sign = Vector3.Cross(from, to).z;
        if (sign > 0)
        {
            result = 360.0f - result;
        }

        return result;
    }
}
