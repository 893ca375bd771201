using System;
using System.Collections.Generic;
using DallaVo;
using Similarity;
using UnityEngine;

/// <summary>
/// This class generates debris for a level. The number is specified within the level data.
/// </summary>
public class DebrisGenerator : Manager
{
    [SerializeField]
    private Camera answerCamera;

    // number of debris to generate from level data
    private int debrisCount = 100;

    // furthest distance debris can generate
    private float debrisDistance = 200;

    // debris list
    public List<Transform> debrisList = new List<Transform>();

    // stored bounds for debris placement
    private List<Bounds> debrisBoundList = new List<Bounds>();

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)this.Initialiser;

    private LevelManager LevelManager => this.LevityInitialiser.LevelManager;

    private ShapeController shapeController => this.LevityInitialiser.ShapeManager;

    private AnswerCameraController AnswerCameraController => this.LevityInitialiser.AnswerCameraManager;

    private void AddDebris(Transform originalPart, Shape shape, Action completionAction)
    {
        if (originalPart != null)
        {
            // ensure that the new transform is correct
            Transform newTransform = Instantiate(originalPart, this.transform);
            newTransform.gameObject.AddComponent<DebrisPiece>();

            this.debrisList.Add(newTransform);

            this.AddDebrisTransform(newTransform, shape, completionAction);
        }
    }

    /// <summary>
    /// Reuses pieces already built for this level; ResetLevityLevel must clear the list first or a
    /// new level keeps the old count and parts.
    /// </summary>
    public void AddDebrisForShape(Action completionAction)
    {
        if (this.debrisList.Count > 0)
        {
            // no need to generate debris again
            this.InterpolateDebrisToNewPosition(completionAction);
        }
        else
        {
            int completedCount = 0;
            this.debrisCount = this.LevelManager.GetCurrentLevel().debrisCount;
            // With zero debris no completion callback ever fires, so the finish step is called
            // directly here; the loop below then runs no times.
            if (this.debrisCount == 0)
            {
                this.InterpolateDebrisToNewPosition(completionAction);
            }

            // use shape
            Shape shape = this.shapeController.shape;

            // Each piece copies a random part of the current shape, so the shape must have at
            // least one part or the index range is empty.
            for (int i = 0; i < this.debrisCount; i++)
            {
                this.AddDebris(
                    shape.partList[UnityEngine.Random.Range(0, shape.partList.Count)],
                    shape,
                    () =>
                {
                    // AddDebrisTransform invokes its callback synchronously, so the last piece
                    // created triggers the move to the new positions exactly once.
                    completedCount++;
                    if (completedCount == this.debrisCount)
                    {
                        this.InterpolateDebrisToNewPosition(completionAction);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Keyframes lie at smallest, median/2, median, 1.5*median, largest, with weight 0 at the
    /// median and 1 elsewhere, so sampled scales avoid the middle size.
    /// </summary>
    private AnimationCurve CreateScaleCurve(float smallestScale, float largestScale, float medianScale)
    {
        int lengthOfCurve = 5; // Curve(small, largest, center)
        Keyframe[] keyframes = new Keyframe[lengthOfCurve];
        Keyframe curveMin = new Keyframe(smallestScale, 1);
        keyframes[0] = curveMin;
        // With maxScale 2 the median is 0.9, giving keys at 0.2, 0.45, 0.9, 1.35 and 2; keys must
        // stay in ascending time order for the curve to read as intended.
        Keyframe curveMinimum2 = new Keyframe(medianScale / 2, 1);  // median / 2
        keyframes[1] = curveMinimum2;
        Keyframe curveMedian = new Keyframe(medianScale, 0);  // median should not exist at all.
        keyframes[2] = curveMedian;
        Keyframe curveMaximum2 = new Keyframe((medianScale + medianScale / 2), 1);  // median / 2 + median
        keyframes[3] = curveMaximum2;
        Keyframe curveMax = new Keyframe(largestScale, 1);
        keyframes[4] = curveMax;
        return new AnimationCurve(keyframes);
    }

    /// <summary>
    /// Ratio of depths; originalDepth must be non-zero.
    /// </summary>
    public float GetRandomScale(float originalDepth, float randomDepth)
    {
        return randomDepth / originalDepth;
    }

    public void AddDebrisTransform(Transform part, Shape shape, Action completionAction)
    {
        // calculate the actual desired random scale
        var medianValue = (shape.maxScale - 0.2f) / 2;
        // 0.2 is the smallest debris scale and is passed both as the curve start and as the lower
        // bound of the random pick.
        var scaleCurve = this.CreateScaleCurve(0.2f, shape.maxScale, medianValue);
        float randomScale = RandomDistributionHelper.FindAValidValue(scaleCurve, shape.maxScale, 0.2f);

        // create scale for debris
        part.localScale = Vector3.one * randomScale;
        DebrisPiece debrisPiece = part.GetComponent<DebrisPiece>();

        // Starts every piece 500 units out at a random angle, well beyond the 200-unit placement
        // distance, so it has room to glide inward.
        PartTransform partTransform = new PartTransform(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), 500, 0);

        part.position = partTransform.PositionFromPartTransform();

        debrisPiece.partTransform = partTransform;

        // Called synchronously, which AddDebrisForShape relies on for counting completions.
        completionAction.Invoke();
    }

    public void InterpolateDebrisOut(Action completionAction)
    {
        foreach (Transform part in this.debrisList)
        {
            // create new PartTransform so we can interpolate
            PartTransform partTransform = new PartTransform(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), 500, 0);

            DebrisPiece debrisPiece = part.GetComponent<DebrisPiece>();

            // update debris position
            debrisPiece.partTransform = partTransform;

            // Sets position immediately rather than interpolating, so pieces jump outward in one
            // step.
            debrisPiece.transform.position = debrisPiece.partTransform.PositionFromPartTransform();
        }

        completionAction.Invoke();
    }

    private void InterpolateDebrisToNewPosition(Action completionAction)
    {
        int completedCount = 0;
        int slice = 0;
        // The wrap below resets only once slice exceeds 6, so slices 0 to 6 are used: seven values
        // cycled across the pieces.
        int wedgeCount = 6;

        // Each pass tests its pieces only against one another, not against earlier passes.
        this.debrisBoundList.Clear();

        // position debris and interpolate to new position
        foreach (Transform part in this.debrisList)
        {
            if (slice > wedgeCount)
            {
                slice = 0;
            }

            // Pieces hidden on a previous pass are reactivated before being tested again.
            part.gameObject.SetActive(true);

            // create new PartTransform so we can interpolate
            DebrisPiece debrisPiece = part.GetComponent<DebrisPiece>();
            PartTransform debrisPartTransform = new PartTransform(0, 0, 0, 0, 0);

            // generate random position within wedge.
            debrisPartTransform.GenerateRandomPosition(this.debrisDistance, slice, wedgeCount);

            slice++;

            // update debris position
            Vector3 newPosition = debrisPartTransform.PositionFromPartTransform();
            Quaternion newRotation = debrisPartTransform.rotationWhenPointingAtOrigin();

            Vector3 previousPosition = part.position;
            Quaternion previousRotation = part.rotation;

            // The part is moved to its target pose only long enough to read world bounds there,
            // then restored so the glide starts from where it was.
            part.position = newPosition;
            part.rotation = newRotation;

            MeshFilter filter = part.GetComponent<MeshFilter>();
            MeshRenderer renderer = part.GetComponent<MeshRenderer>();
            // Renderer bounds are world-space and depend on the current pose, which is why the
            // temporary move above is needed.
            Bounds bounds = renderer.bounds;

            part.position = previousPosition;
            part.rotation = previousRotation;

            // check against the stored bounds to make sure we don't use a position that intersects.
            foreach (var item in this.debrisBoundList)
            {
                // Overlap with any earlier stored bound hides this piece; its bounds are still
                // stored afterwards, so later pieces test against it too.
                if (bounds.Intersects(item))
                {
                    part.gameObject.SetActive(false);
                }
            }

            // store bounds list
            this.debrisBoundList.Add(bounds);

            // validate rotation
            if (this.AnswerCameraController.MeshVisible(filter, newPosition, newRotation, part.localScale, true))
            {
                // if visible, then turn this off.
                part.gameObject.SetActive(false);
            }

            debrisPiece.InterpolateToPosition(debrisPartTransform, () =>
            {
                completedCount++;
            });
        }

        // Fires as soon as interpolation is started, not when the pieces arrive.
        completionAction.Invoke();
    }

    public void ResetLevityLevel()
    {
        foreach (Transform part in this.debrisList)
        {
            // Immediate destruction removes the pieces within this call, before the next level
            // builds new ones.
            DestroyImmediate(part.gameObject);
        }

        this.debrisList.Clear();
        this.debrisBoundList.Clear();

        // update debris count from level data
        this.debrisCount = this.LevelManager.GetCurrentLevel().debrisCount;
    }
}
