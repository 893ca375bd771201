using DallaVo;
using UnityEngine;

/// <summary>
/// Turns the answer camera for each part, tells what it sees, and decides when the player's
/// camera has found its pose.
/// </summary>
public class AnswerCameraController : Manager
{
    public AnswerCamera answerCamera;
    public bool canComplete;

    private const float completeDistance = 2f;
    private const float completeAngle = 5f;

    private LevityInitialiser LevityInitialiser { get { return (LevityInitialiser)Initialiser; } }
    private Camera activeCamera { get { return LevityInitialiser.StateMachineManager.cameraControl.activeCamera; } }

    /// <summary>
    /// The shape turns with the answer camera's root, so the hint stays true.
    /// </summary>
    public void SetUpAnswerCamera()
    {
        answerCamera.transform.rotation = Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    }

    public bool Complete()
    {
        Transform answer = answerCamera.answerCameraCamera.transform;
        return canComplete
            && Vector3.Distance(activeCamera.transform.position, answer.position) < completeDistance
            && Quaternion.Angle(activeCamera.transform.rotation, answer.rotation) < completeAngle;
    }

    /// <summary>
    /// Whether the answer camera sees every vertex of the mesh placed with this pose, or with
    /// anyVertex, any one of them.
    /// </summary>
    public bool MeshVisible(MeshFilter filter, Vector3 position, Quaternion rotation, Vector3 scale, bool anyVertex = false)
    {
        Camera camera = answerCamera.answerCameraCamera;
        foreach (Vector3 vertex in filter.sharedMesh.vertices)
        {
            Vector3 screenPoint = camera.WorldToScreenPoint(position + rotation * Vector3.Scale(scale, vertex));
            bool visible = screenPoint.z >= camera.nearClipPlane && screenPoint.z <= camera.farClipPlane
                && screenPoint.x >= 0 && screenPoint.x <= camera.pixelWidth
                && screenPoint.y >= 0 && screenPoint.y <= camera.pixelHeight;
            if (visible == anyVertex)
            {
                return anyVertex;
            }
        }
        return !anyVertex;
    }

    public void RenderAnswerCameraToShader()
    {
        LevityInitialiser.UiManager.uiController.hintUiController.RenderWithShader();
    }
}
