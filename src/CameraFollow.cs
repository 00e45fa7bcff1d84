using UnityEngine;

/// <summary>
/// Keeps the camera, and the UI under it, on the player.
/// </summary>
public class CameraFollow : MonoBehaviour {

	Transform player;

	void Start () {
		player = transform.parent.Find ("player");
	}

	// After the player's Update, so the camera shows where it is this frame.
	void LateUpdate () {
		transform.localPosition = player.localPosition;
	}
}
