using UnityEngine;

/// <summary>
/// Fades the material's alpha depending on its depth between the active and answer cameras' clip planes.
/// </summary>
public class DepthFader : MonoBehaviour
{
    public Camera answerCamera;
    public Camera activeCamera;
    private Material material;

    void Start()
    {
        this.material = this.GetComponent<MeshRenderer>().material;
    }

    void Update()
    {
       // Screen-point z is the distance in front of the active camera in world units.
       var depth = this.activeCamera.WorldToScreenPoint(this.transform.position).z;

        float lerpValue = Mathf.InverseLerp(this.activeCamera.nearClipPlane, this.answerCamera.nearClipPlane, depth);

        // Beyond the answer camera's near plane, alpha is measured instead between the two far
        // planes.
        if (lerpValue == 1)
        {
            lerpValue = Mathf.InverseLerp(this.activeCamera.farClipPlane, this.answerCamera.farClipPlane, depth);
        }

        // Only alpha changes; the colour channels are kept.
        this.material.color = new Color(this.material.color.r, this.material.color.g, this.material.color.b, lerpValue);
    }
}
