/*
 * Scatters the assigned parts through the answer camera's view so each keeps its on-screen size,
 * then adds copies the camera cannot see. Start moves every part to a random depth between the
 * clip planes and scales it by the depth ratio. It then makes debrisCount random copies, moving
 * each until it is out of view, and finally disables the camera.
 */
using UnityEngine;

public class Splitter : MonoBehaviour {
	[SerializeField] private Camera answerCamera;
	[SerializeField] private GameObject[] partList;
	[SerializeField] private int debrisCount = 100;
	[SerializeField] private float debrisDistance = 20f;

	private void Start() {
		foreach (GameObject part in partList) {
			ShiftPart(part);
		}
		for (int i = 0; i < debrisCount; i++) {
			AddDebris(partList[Random.Range(0, partList.Length)]);
		}
		this.answerCamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// This is the ratio of new to old camera depth. A part at depth 10 moved to 30 is scaled by 3,
	/// so its apparent size stays about the same.
	/// </summary>
	private float GetScale(float originalDepth, float depth) {
		return depth / originalDepth;
	}

	private bool PointOnScreen(Vector3 screenPosition) {
		return screenPosition.x > 0 && screenPosition.x < answerCamera.pixelWidth
			&& screenPosition.y > 0 && screenPosition.y < answerCamera.pixelHeight;
	}

	private bool PartVisible(GameObject part) {
		Vector3 position = answerCamera.WorldToScreenPoint(part.transform.position);
		// A part beyond the far plane counts as visible, which makes the debris loop retry. A part
		// behind the near plane counts as hidden.
		if (position.z > answerCamera.farClipPlane) {
			return true;
		}
		if (position.z < answerCamera.nearClipPlane) {
			return false;
		}
		if (PointOnScreen(position)) {
			return true;
		}
		// If the centre is off screen, the eight bounding-box corners are tested, and any corner
		// on screen makes the part visible.
		MeshRenderer renderer = part.GetComponent<MeshRenderer>();
		Bounds bounds = renderer.bounds;
		Vector3 minScreenPosition = answerCamera.WorldToScreenPoint(bounds.min);
		Vector3 maxScreenPosition = answerCamera.WorldToScreenPoint(bounds.max);
		Vector3 corner1 = answerCamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.min.y, bounds.max.z));
		Vector3 corner2 = answerCamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, bounds.min.z));
		Vector3 corner3 = answerCamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.min.z));
		Vector3 corner4 = answerCamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, bounds.max.z));
		Vector3 corner5 = answerCamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.max.z));
		Vector3 corner6 = answerCamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.max.y, bounds.min.z));
		return PointOnScreen(minScreenPosition)
			|| PointOnScreen(maxScreenPosition)
			|| PointOnScreen(corner1)
			|| PointOnScreen(corner2)
			|| PointOnScreen(corner3)
			|| PointOnScreen(corner4)
			|| PointOnScreen(corner5)
			|| PointOnScreen(corner6);
	}

	private void AddDebris(GameObject originalPart) {
		GameObject part = Instantiate(originalPart, originalPart.transform.parent);
		// Integer Random.Range excludes its upper bound, so each axis gets 0, 90 or 180 degrees.
		Vector3 rotationVector = new Vector3(90f * Random.Range(0, 3), 90f * Random.Range(0, 3), 90f * Random.Range(0, 3));
		part.transform.localRotation = Quaternion.Euler(rotationVector);
		// Retries random positions within plus or minus debrisDistance on each axis until
		// PartVisible reports the copy hidden.
		do {
			Vector3 debrisPosition = new Vector3(
				Random.Range(-debrisDistance, debrisDistance),
				Random.Range(-debrisDistance, debrisDistance),
				Random.Range(-debrisDistance, debrisDistance)
				);
			part.transform.position = debrisPosition;
		} while (PartVisible(part));
	}

	private void ShiftPart(GameObject part) {
		Vector3 screenPoint = answerCamera.WorldToScreenPoint(part.transform.position);
		float originalDepth = screenPoint.z;
		float newDepth = Random.Range(answerCamera.nearClipPlane, answerCamera.farClipPlane);
		float scale = GetScale(originalDepth, newDepth);
		part.transform.localScale *= scale;
		screenPoint.z = newDepth;
		part.transform.position = answerCamera.ScreenToWorldPoint(screenPoint);
	}
}
