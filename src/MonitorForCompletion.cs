/*
 * Reports completion when the two camera transforms lie at similar distances from the world
 * origin, comparing their squared magnitudes against a serialized threshold.
 */
using UnityEngine;

public class MonitorForCompletion : MonoBehaviour
{
    [SerializeField]
    private Transform answerCamera;
    [SerializeField]
    private Transform viewCamera;
    [SerializeField]
    private float threshold = 100;
    private bool Approximately(float left, float right)
    {
        return Mathf.Abs(left - right) < threshold;
    }

    public bool Complete
    {
        // Squared values are compared, so with threshold 100, cameras at distances 10 and 10.4
        // give 100 and 108.16, a gap of 8.16, which counts as complete.
        get { return Approximately(answerCamera.position.sqrMagnitude, viewCamera.position.sqrMagnitude); }
    }
}
