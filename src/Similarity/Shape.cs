/*
 * Holds a level's shape: its list of mesh parts, the optional split into numbered part containers,
 * and the shift that scatters parts in depth. ShiftAllParts moves each active part along its
 * answer-camera ray to a random depth and scales it by the depth ratio. From the answer camera the
 * part still looks in place, while from other views it appears scattered. Depths come from
 * rejection sampling against a curve that makes depths close to the zoom object's distance rare.
 * Part containers are the children of the first child whose names contain "part"; with useParts
 * set, only the container matching activePuzzleIndex is shifted.
 */
using System.Collections.Generic;
using DallaVo;
using System.Linq;
using UnityEngine;

namespace Similarity
{
    public class Shape : UnityBehaviour
    {
        private List<Transform> inactiveParts;
        public ShapeController shapeController;
        public LevelManager levelManager;
        public List<Transform> partList;
        public float answerLocalZAtOrigin;
        public float maxScale;

        Vector3 targetPosition;
        public AnimationCurve curve;
        float averagePartSize;

        private LevityInitialiser LevityInitialiser { get { return (LevityInitialiser)shapeController.Initialiser; } }
        private Camera answerCamera { get { return LevityInitialiser.AnswerCameraManager.answerCamera.answerCameraCamera; } }
       

       

      

        private void Start()
        {
            // Replaces the LevelManager that ShapeController assigned with one found in the scene.
            levelManager = FindObjectOfType<LevelManager>();
            inactiveParts = new List<Transform>();
            FindAveragePartSize();
        }

        private void FindAveragePartSize()
        {
            float cumulativeSize = 0f;

            foreach (Transform part in partList)
            {
                Renderer renderer = part.GetComponent<MeshRenderer>();
                // Size is the length of the world bounds' diagonal, so a 1×1×1 box counts as about
                // 1.73.
                float size = renderer.bounds.size.magnitude;
                cumulativeSize += size;
            }

            averagePartSize = cumulativeSize / partList.Count;
        }

        public int puzzleCount
        {
            get
            {
                int count = 0;

                if (levelManager.GetCurrentLevel().useParts)
                {
                    for (int i = 0; i < transform.GetChild(0).childCount; i++)
                    {
                        Transform part = transform.GetChild(0).GetChild(i);
                        if (part.name.Contains("part"))
                        {
                            count++;
                        }
                    }
                }

                // At least one puzzle is reported, so a level with useParts off or with no part
                // containers counts as a single puzzle.
                if (count == 0)
                {
                    count = 1;
                }

                return count;
            }
        } 

        /// <summary>
        /// Keeps only the container named exactly "part" plus the index; for example, index 1 keeps
        /// part1 and hides part0, part2 and part10.
        /// </summary>
        public void DisableOtherPuzzleParts(int puzzlePartIndex)
        {
            for (int i = 0; i < transform.GetChild(0).childCount; i++)
            {
                if (levelManager.GetCurrentLevel().useParts)
                {
                    Transform part = transform.GetChild(0).GetChild(i);
                    if (part.name.Contains("part") && !part.name.Equals("part" + puzzlePartIndex))
                    {
                        part.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables every container whose name contains "part", whatever the active index.
        /// </summary>
        public void EnableAllPuzzleParts()
        {
            for (int i = 0; i < transform.GetChild(0).childCount; i++)
            {
                Transform part = transform.GetChild(0).GetChild(i);
                if (part.name.Contains("part"))
                {
                    part.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Each part gets a new PuzzlePiece, which MovePart looks up. The shared counter calls
        /// completionAction once every part, inactive ones included, has reported.
        /// </summary>
        public void ShiftAllParts(System.Action completionAction)
        {
            inactiveParts = new List<Transform>();
            maxScale = 0;
            int completionCount = 0;
            foreach (Transform part in partList)
            {
                part.gameObject.AddComponent<PuzzlePiece>();
                ShiftPart(part, () => {
                    completionCount++;
                    if (completionCount == partList.Count)
                    {
                        completionAction();
                    }
                });
                
            }
                
        }

        

        /// <summary>
        /// Size on screen shrinks in proportion to distance, so scaling by the new depth over the
        /// old keeps the part's size on the answer camera's screen: moving from depth 50 to 150
        /// gives scale 3.
        /// </summary>
        private float GetScale(float originalDepth, float depth)
        {
            return depth / originalDepth; 
        }

        private bool CheckIfActivePuzzlePart(Transform part)
        {
            if (levelManager.GetCurrentLevel().useParts)
            {
                // Parts sit under containers named "part" plus an index, and only parts of the
                // active container are shifted.
                if (part.parent.name == "part" + shapeController.activePuzzleIndex)
                {
                    return true;
                }

                return false;
            }
            else
            {
                return true;
            }

 
        }

        private void MoveInactiveOutOfView()
        {
            foreach (Transform part in inactiveParts)
            {
                // Each call moves parts a Time.deltaTime fraction of the remaining way towards
                // (1000, 1000, 1000), easing them away over successive frames.
                part.localPosition = Vector3.Lerp(part.localPosition, new Vector3(1000,1000,1000), Time.deltaTime);
            }
        }

        private void MovePart(Transform part, Vector3 target, System.Action completionAction)
        { 

            PuzzlePiece puzzlePiece = part.gameObject.GetComponent<PuzzlePiece>();

            puzzlePiece.Interpolate(target, completionAction);
        }

        /// <summary>
        /// Gives an acceptance weight of 1 from the near clip plane up to 100 units before originZ,
        /// and again from 100 units past it out to the far clip plane. The weight falls to 0 within
        /// 70 units on either side of originZ. For example, with originZ at 300, depths from 230 to
        /// 370 get weight 0, and depths below 200 or above 400 get weight 1.
        /// </summary>
        private AnimationCurve CreateDepthCurve (float nearestZPosition, float furthestZPosition, float originZ)
        {
            int keys = 7;
            Keyframe[] frames = new Keyframe[keys];
            Keyframe nearKey = new Keyframe(nearestZPosition, 1);
            frames[0] = nearKey;

            Keyframe firstBehind = new Keyframe((originZ - 100), 1);
            frames[1] = firstBehind;

            Keyframe secondBehind = new Keyframe((originZ - 70), 0);
            frames[2] = secondBehind;

            Keyframe originKey = new Keyframe(originZ, 0);
            frames[3] = originKey;

            Keyframe secondForward = new Keyframe((originZ + 70), 0);
            frames[4] = secondForward;

            Keyframe firstForward = new Keyframe((originZ + 100), 1);
            frames[5] = firstForward;

            Keyframe farKey = new Keyframe(furthestZPosition, 1);
            frames[6] = farKey;

            return new AnimationCurve(frames);
        }

        private float GetRandomDistrbutionDepth (float originZ, float partSize, float averageSize)
        {
           
            float furthest = answerCamera.farClipPlane;
            float nearest = answerCamera.nearClipPlane;

            AnimationCurve curve = CreateDepthCurve(nearest, furthest, originZ);
            this.curve = curve;
            // Candidates are drawn between the answer camera's near and far clip planes.
            return RandomDistributionHelper.FindAValidValue(curve, furthest, nearest);
            
        }


        private void ShiftPart(Transform part, System.Action completionAction)
        {
            if (part != null)
            {
                if (CheckIfActivePuzzlePart(part))
                {
                    part.gameObject.SetActive(true);
                    // The screen point's x and y are kept, so changing only z moves the part along
                    // the answer camera's ray through it.
                    Vector3 screenPoint = answerCamera.WorldToScreenPoint(part.position);
                    float originalDepth = screenPoint.z;
                    Transform zoomObject = GameObject.FindGameObjectWithTag("answerCameraZoom").transform;
                    float absoluteDistance = Mathf.Abs(zoomObject.localPosition.z);
                    Renderer renderer = part.GetComponent<MeshRenderer>();
                    float size = renderer.bounds.size.magnitude;

                    float depth = GetRandomDistrbutionDepth(absoluteDistance, size, averagePartSize);
                    float scale = GetScale(originalDepth, depth);

                    // maxScale records the largest scale applied in this shift; ShiftAllParts
                    // resets it to 0.
                    if (scale > maxScale)
                    {
                        maxScale = scale;
                    }

                    part.localScale = part.localScale * scale;
                    screenPoint.z = depth;

                    // The target is taken from the part's original place, and the part's
                    // PuzzlePiece receives it before the random reposition below.
                    Vector3 target = answerCamera.ScreenToWorldPoint(screenPoint);

                    MovePart(part, target, completionAction);
                    part.position = new Vector3(Random.Range(-1000, 1000), Random.Range(-1000, 1000), Random.Range(-1000, 1000));
                }
                else
                {
                    // Inactive parts are hidden and count as done at once, so the completion
                    // counter still reaches partList.Count.
                    part.gameObject.SetActive(false);
                    completionAction();
                }


                }
            
        }

        private void AddComponentsToChildren (GameObject child)
        {
            ShiftExtrusionToPerspective shiftPerspective = child.GetComponent<ShiftExtrusionToPerspective>();

            if (shiftPerspective == null)
            {
                child.AddComponent<ShiftExtrusionToPerspective>();
            }

            
        }

        /// <summary>
        /// Collects every transform in the hierarchy, this one included, whose name starts with
        /// "shape". Each one gets a ShiftExtrusionToPerspective if it lacks one.
        /// </summary>
        public void PopulatePartList()
        {
            partList = new List<Transform>();
            GameObject level = this.gameObject;
            var children = level.GetComponentsInChildren<Transform>().Where(item => item.gameObject.name.StartsWith("shape")).ToArray();

            for (int i = 0; i < children.Length; i++)
            {
                partList.Add(children[i]);
                AddComponentsToChildren(children[i].gameObject);
            }
        }

       
    }
}
