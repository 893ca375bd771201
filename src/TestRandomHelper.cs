/*
 * Holds an inspector-set animation curve and runs a loop in Start.
 */
using UnityEngine;

public class TestRandomHelper : MonoBehaviour {
	[SerializeField]
	private AnimationCurve curve;

	private void Start() {
		for (int i = 0; i < 50; i++) {

		}
	}
}
