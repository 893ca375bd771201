/*
 * Moves the mesh vertices at the largest local z so that, seen from the answer camera, each sits
 * exactly behind the vertex position with the same x and y at the smallest z. StartCalculation
 * copies the vertices, and an object whose name ends in "(Clone)" is left unchanged. Otherwise
 * each vertex within 0.1 of the furthest z is reprojected, and the array is written back to the
 * mesh.
 */
using UnityEngine;

public class ShiftExtrusionToPerspective : MonoBehaviour {
	public Camera answerCamera;
	private Mesh mesh;
	private Vector3[] verticies;
	private Vector3[] backVerticies;
	private Vector3[] frontVerticies;
	public bool extrusionComplete;

	public void StartCalculation() {
		mesh = this.GetComponent<MeshFilter>().mesh;
		verticies = mesh.vertices;
		if (!this.gameObject.name.EndsWith("(Clone)")) {
			Calculate();
		}
	}

	private void Calculate() {
		float furthestZValue = FindFurthestZValue();
		AlterVerticiesAtCertainDepth(furthestZValue);
	}

	private float FindClosestZ() {
		float closestZ = 1000f;
		foreach (Vector3 vertex in verticies) {
			if (vertex.z <= closestZ) {
				closestZ = vertex.z;
			}
		}
		return closestZ;
	}

	private float FindFurthestZValue() {
		float furthestZ = -1000f;
		foreach (Vector3 vertex in verticies) {
			if (vertex.z > furthestZ) {
				furthestZ= vertex.z;
			}
		}
		return furthestZ;
	}

	bool Approximately(float left, float right) {
		float diff = Mathf.Abs(left - right); 
		return diff < 0.1f;
	}

	private Vector3 FindAlteredPosition(Vector3 originalVertex) {
		Vector3 resultVector = originalVertex;
		Vector3 worldPointPosition = transform.TransformPoint(originalVertex);
		Vector3 camSpacePointPosition = answerCamera.WorldToScreenPoint(worldPointPosition);
		float closestZ = FindClosestZ();
		Vector3 closestPosition = new Vector3(originalVertex.x, originalVertex.y, closestZ);
		Vector3 closestWorldPosition = transform.TransformPoint(closestPosition);
		Vector3 closestScreenPosition = answerCamera.WorldToScreenPoint(closestWorldPosition);
		// Keeps the near point's screen x and y but the vertex's own camera depth, so unprojecting
		// lands on the camera ray through the near point. For example, a near point at pixel
		// (400,300) and a vertex depth of 12 give the world point 12 units deep at pixel
		// (400,300).
		Vector3 extrudedScreenPosition = new Vector3(closestScreenPosition.x, closestScreenPosition.y, camSpacePointPosition.z);
		resultVector = answerCamera.ScreenToWorldPoint(extrudedScreenPosition);
		resultVector = transform.InverseTransformPoint(resultVector);
		return resultVector;
	}

	private void AlterVerticiesAtCertainDepth(float depth) {
		for (int i = 0; i < verticies.Length; i++) {
			Vector3 currentPoint = verticies[i];
			// The 0.1 tolerance is in local units, so vertices slightly off the far depth are
			// moved too.
			if (Approximately(currentPoint.z, depth)) {
				currentPoint = FindAlteredPosition(currentPoint);
				verticies[i] = currentPoint;
			}
		}
		// Assigning the array back is what updates the mesh. extrusionComplete is set only after
		// bounds, normals and tangents are refreshed.
		mesh.vertices = verticies;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		mesh.RecalculateTangents();
		extrusionComplete = true;
	}
}
