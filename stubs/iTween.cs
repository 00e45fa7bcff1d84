// Stand-in for the iTween library: ScaleTo scales an object to a size over the time given.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = scale;
		tween.time = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = Mathf.Clamp(elapsed / time, 0, 1);
		transform.localScale = from + (to - from) * f;
		if (f == 1)
		{
			Destroy(this);
		}
	}
}
