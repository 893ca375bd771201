/*
 * Tests four scripts on hand-built objects with no level flow. The splitter pushes the parts along
 * the answer camera's rays and rescales them, scatters debris out of view and switches the camera
 * off. The completion monitor compares distances from the origin. The depth fader sets alpha from
 * depth against the clip planes. The touch reader combines held keys and two-finger movement. Each
 * test starts and ends with a host reset.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Scripts that stand on their own in a scene, outside the level flow.
    /// </summary>
    public class ScriptTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so every test gets
        /// an empty host and leaves one behind.
        /// </summary>
        public ScriptTests() => Host.Reset();

        public void Dispose() => Host.Reset();

        /// <summary>
        /// The mesh holds only four vertices, with no triangles, but they span -1 to 1 on each
        /// axis; the scripts under test only need a mesh, a renderer and a material to work on.
        /// </summary>
        private static GameObject Cube(string name, Vector3 position)
        {
            var cube = new GameObject(name);
            cube.transform.position = position;
            var mesh = new Mesh { vertices = new[] { new Vector3(-1, -1, -1), new Vector3(1, 1, 1), new Vector3(-1, 1, 1), new Vector3(1, -1, -1) } };
            cube.AddComponent<MeshFilter>().sharedMesh = mesh;
            cube.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            return cube;
        }

        [Fact]
        public void SplitterKeepsEachPartsImageHidesItsDebrisAndSwitchesTheCameraOff()
        {
            Camera answer = new GameObject("answer").AddComponent<Camera>();
            answer.transform.position = new Vector3(0, 0, -50);
            answer.nearClipPlane = 1;
            answer.farClipPlane = 60;
            GameObject[] parts = { Cube("part", new Vector3(-3, 0, 0)), Cube("part", new Vector3(3, 1, 0)) };
            var shape = new GameObject("shape");
            foreach (GameObject part in parts) part.transform.SetParent(shape.transform);
            // Screen positions are recorded before the splitter runs, so that each part's image
            // can be compared afterwards.
            Vector3[] seen = parts.Select(p => answer.WorldToScreenPoint(p.transform.position)).ToArray();
            Splitter splitter = new GameObject("splitter").AddComponent<Splitter>();
            Prefabs.Set(splitter, "answerCamera", answer);
            Prefabs.Set(splitter, "partList", parts);
            Prefabs.Set(splitter, "debrisCount", 6);

            // A fixed seed makes the random debris placement repeat from run to run.
            Random.InitState(7);
            Player.Frames(1);
            Assert.False(answer.gameObject.activeSelf);
            for (int i = 0; i < parts.Length; i++)
            {
                // The screen x and y are unchanged, so each part has moved only along the camera's
                // ray.
                Vector3 now = answer.WorldToScreenPoint(parts[i].transform.position);
                Assert.Equal(seen[i].x, now.x, 1);
                Assert.Equal(seen[i].y, now.y, 1);
                // The scale equals the new depth divided by the old one. For example, a part moved
                // from depth 50 to 100 gets scale 2, so its image keeps its size.
                Assert.Equal(now.z / seen[i].z, parts[i].transform.localScale.x, 3);
            }
            // The six debris objects are added under the shape after its two parts, so they are
            // the children from index 2 on.
            Assert.Equal(2 + 6, shape.transform.childCount);
            for (int i = 2; i < shape.transform.childCount; i++)
            {
                Transform debris = shape.transform.GetChild(i);
                Vector3 point = answer.WorldToScreenPoint(debris.position);
                // A debris point counts as in view only if its depth lies within the clip planes,
                // 1 to 60, and it falls inside the pixel rectangle.
                bool inView = point.z >= answer.nearClipPlane && point.z <= answer.farClipPlane
                    && point.x > 0 && point.x < answer.pixelWidth && point.y > 0 && point.y < answer.pixelHeight;
                Assert.False(inView, $"debris {i} at {debris.position} is in view");
            }
        }

        [Fact]
        public void MonitorForCompletionComparesTheCamerasDistancesFromTheOrigin()
        {
            MonitorForCompletion monitor = new GameObject("monitor").AddComponent<MonitorForCompletion>();
            Transform answer = new GameObject("answer").transform, view = new GameObject("view").transform;
            Prefabs.Set(monitor, "answerCamera", answer);
            Prefabs.Set(monitor, "viewCamera", view);
            // Both cameras are 10 from the origin in different directions, so the monitor reports
            // completion; the view camera then moves to 20 and completion is lost.
            answer.position = new Vector3(0, 0, -10);
            view.position = new Vector3(10, 0, 0);
            Assert.True(monitor.Complete);
            view.position = new Vector3(0, 0, -20);
            Assert.False(monitor.Complete);
        }

        [Fact]
        public void DepthFaderSetsAlphaFromDepthBetweenTheCamerasClipPlanes()
        {
            Camera active = new GameObject("active").AddComponent<Camera>();
            Camera answer = new GameObject("answer").AddComponent<Camera>();
            answer.nearClipPlane = 1;
            answer.farClipPlane = 500;
            GameObject faded = Cube("faded", Vector3.zero);
            DepthFader fader = faded.AddComponent<DepthFader>();
            fader.activeCamera = active;
            fader.answerCamera = answer;
            Material material = faded.GetComponent<MeshRenderer>().material;
            // The cameras stay at the origin, so z is the depth. At 0.65 the cube is in front of
            // the near plane of 1 and gets alpha 0.5. At 100 it is between the planes and gets 1.
            // At 750 it is past the far plane of 500 and gets 0.5 again.
            foreach (var (depth, alpha) in new[] { (0.65f, 0.5f), (100f, 1f), (750f, 0.5f) })
            {
                faded.transform.position = new Vector3(0, 0, depth);
                Player.Frames(1);
                Assert.Equal(alpha, material.color.a, 3);
            }
        }

        [Fact]
        public void HeldKeysTurnWithDWinningAndATinyPinchDoesNotZoom()
        {
            // A and D are both held, and the result of -1 shows that D decides the turn.
            Input.SetKey(KeyCode.A, true);
            Input.SetKey(KeyCode.D, true);
            // The fingers are 200 apart and separate by only 0.04 in total, which must give no
            // zoom at all.
            Input.SetTouches(
                new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-0.02f, 0), phase = TouchPhase.Moved },
                new Touch { position = new Vector2(300, 0), deltaPosition = new Vector2(0.02f, 0), phase = TouchPhase.Moved });
            DetectTouchMovement.SetInteration(true);
            DetectTouchMovement.Calculate();
            Assert.Equal(-1f, DetectTouchMovement.turnAngleDelta);
            Assert.Equal(0f, DetectTouchMovement.zoomInputDelta);
        }
    }
}
