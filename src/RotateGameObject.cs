using UnityEngine;

/// <summary>
/// Turns the object about the vertical axis, Speed degrees a second.
/// </summary>
public class RotateGameObject : MonoBehaviour {

	public float Speed = 30f;

	void Update () {
		Vector3 angles = transform.localEulerAngles;
		angles.y += Speed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
