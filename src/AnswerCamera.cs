using DallaVo;
using UnityEngine;

/// <summary>
/// The hidden camera whose view the player must find; its parts are set in the prefab.
/// </summary>
public class AnswerCamera : ManagedBehaviour<PuzzleStateMachine>
{
    public Camera answerCameraCamera;
    public Light answerCameraLight;
    public GameObject alphaPlane;
}
