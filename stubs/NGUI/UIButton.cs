// Stand-in for NGUI's buttons (UIButton, EventDelegate, UIPlaySound): a tap sends OnClick to the
// button's object, which runs its onClick delegates and plays its click sound.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in onClick.ToArray())
		{
			d.Execute();
		}
	}
}

public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() => target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick()
	{
		if (enabled)
		{
			System.Console.WriteLine("sound " + audioClip.name);
		}
	}
}
