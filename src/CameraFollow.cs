using UnityEngine;

/// <summary>
/// Keeps the camera, and the UI under it, on the player.
/// </summary>
public class CameraFollow : MonoBehaviour {

	Transform player;

	void Start () {
		player = transform.parent.Find ("player");
	}

	void Update () {
		transform.localPosition = player.localPosition;
	}
}
