// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale): a linear play from `from` to
// `to` over `duration`, forward or in reverse, that disables itself at the end.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.3f;
	public Direction direction = Direction.Forward;
	float factor;

	public void PlayForward()
	{
		direction = Direction.Forward;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = Direction.Reverse;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction == Direction.Reverse ? 1 : 0;
		Sample(factor);
	}

	void Update()
	{
		factor = Mathf.Clamp(factor + (int)direction * Time.deltaTime / duration, 0, 1);
		Sample(factor);
		if (factor == (direction == Direction.Reverse ? 0 : 1))
		{
			enabled = false;
		}
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localPosition = from + (to - from) * f;
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) => transform.localScale = from + (to - from) * f;
}
