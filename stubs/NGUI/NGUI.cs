// Stand-in for the rest of NGUI that the game calls: UISpriteAnimation (steps a sprite's frames
// once), UIRoot (scales the UI so that its height spans the camera's two units), UICamera (the
// camera that the UI is seen through), UIScrollView and UIDragScrollView (state only).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int frames = 1;
	public int framesPerSecond = 30;
	float time;
	bool playing;

	public void ResetToBeginning() => time = 0;
	public void Play() => playing = true;

	void Update()
	{
		if (!playing)
		{
			return;
		}
		time += Time.deltaTime;
		int frame = (int)(time * framesPerSecond);
		playing = frame < frames - 1;
		GetComponent<UISprite>().spriteName = namePrefix + System.Math.Min(frame, frames - 1);
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 1280;
	void Awake() => transform.localScale = Vector3.one * (2f / manualHeight);
}

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera;
	void Awake() => mainCamera = GetComponent<Camera>();
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
