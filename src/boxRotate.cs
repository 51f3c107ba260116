/*
 * Spins the object around Vector3.down by _RotationSpeed degrees each frame.
 */
using UnityEngine;

public class boxRotate : MonoBehaviour {
	public int _RotationSpeed;

	void Update () {
	gameObject.transform.Rotate(Vector3.down*_RotationSpeed);
	}
}
