// Stand-in for the Unity engine's player loop and services (Time, Screen, Input, Application,
// PlayerPrefs, Resources, audio, Camera, 2D trigger physics, scene loading): only the members that
// the game calls, plus the few hooks (Engine, Resources.Add, Input's pointer and key) by which
// start/ plays the engine player's part. Audio is a device: a played sound is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static bool building;
		internal static SceneManagement.Scene active;
		internal static string pending;

		// An Invoke, InvokeRepeating or coroutine waiting for its time.
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
			public IEnumerator routine;
		}

		public static IEnumerable<GameObject> Roots => roots.ToArray();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		// Builds objects with waking held back, then wakes the new roots: all Awakes before any Start.
		public static void Build(Action build)
		{
			var before = new HashSet<GameObject>(roots);
			building = true;
			build();
			building = false;
			foreach (GameObject g in roots.ToArray())
			{
				if (!before.Contains(g) && g.activeInHierarchy)
				{
					Wake(g);
				}
			}
		}

		// Destroys what is not kept and builds the scene at that build index.
		public static void LoadScene(int buildIndex)
		{
			foreach (GameObject g in roots.ToArray())
			{
				if (!g.keep)
				{
					Object.Destroy(g);
				}
			}
			active = new SceneManagement.Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
			Build(scenes[buildIndex].build);
		}

		// Clears the world, its timers and the pending load (the tests start each from nothing).
		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray())
			{
				Object.Destroy(g);
			}
			invokes.Clear();
			pending = null;
			Application.quitting = false;
			Input.pointerHeld = false;
		}

		internal static bool InWorld(GameObject g)
		{
			Transform t = g.transform;
			while (t.parent != null)
			{
				t = t.parent;
			}
			return !building && roots.Contains(t.gameObject);
		}

		internal static void Wake(GameObject g)
		{
			// Children made by these Awakes (Instantiate) are woken as they are made.
			Transform[] children = g.transform.Cast<Transform>().ToArray();
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour m)
				{
					Wake(m);
				}
			}
			foreach (Transform child in children)
			{
				if (child.gameObject.activeInHierarchy)
				{
					Wake(child.gameObject);
				}
			}
		}

		// Awake once, then OnEnable, unless the object was hidden meanwhile (as in its own Awake).
		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken && m.gameObject.activeInHierarchy)
			{
				m.awoken = true;
				m.Call("Awake");
			}
			if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
			{
				m.Call("OnEnable");
			}
		}

		static void Collect<T>(GameObject g, List<T> found) where T : Component
		{
			if (!g.activeSelf)
			{
				return;
			}
			found.AddRange(g.components.OfType<T>());
			foreach (Transform child in g.transform)
			{
				Collect(child.gameObject, found);
			}
		}

		static List<T> Active<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject g in roots.ToArray())
			{
				Collect(g, found);
			}
			return found;
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		// Sends a message to every script on an active object, as OnApplicationPause and OnApplicationQuit reach them.
		public static void Send(string method, params object[] args)
		{
			foreach (MonoBehaviour m in Active<MonoBehaviour>())
			{
				m.Call(method, args);
			}
		}

		// One frame of 1/60 s: Start for new scripts, Update, LateUpdate, due timers, trigger contacts, then a pending scene load.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = StartNew();
			foreach (string method in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour m in scripts)
				{
					if (m.started && Live(m))
					{
						m.Call(method);
					}
				}
			}
			foreach (Timer t in invokes.ToArray())
			{
				if (t.owner.destroyed || t.routine != null && !t.owner.gameObject.activeInHierarchy)
				{
					invokes.Remove(t);
				}
				else if (Time.time >= t.at && t.routine != null)
				{
					Step(t);
				}
				else if (Time.time >= t.at)
				{
					t.at += t.repeat;
					if (t.repeat <= 0)
					{
						invokes.Remove(t);
					}
					t.owner.Call(t.method);
				}
			}
			Triggers();
			Input.keyDown = null;
			if (pending != null)
			{
				int index = scenes.FindIndex(s => s.name == pending);
				pending = null;
				LoadScene(index);
				// A loaded scene starts before the next frame's input, as in Unity.
				StartNew();
			}
		}

		static List<MonoBehaviour> StartNew()
		{
			List<MonoBehaviour> scripts = Active<MonoBehaviour>();
			foreach (MonoBehaviour m in scripts)
			{
				if (!m.started && Live(m))
				{
					m.started = true;
					m.Call("Start");
				}
			}
			return scripts;
		}

		internal static void Step(Timer t)
		{
			if (t.routine.MoveNext())
			{
				t.at = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
			}
			else
			{
				invokes.Remove(t);
			}
		}

		// Sends OnTriggerEnter2D to both sides of each pair of circles that began to overlap this frame.
		static void Triggers()
		{
			List<CircleCollider2D> all = Active<CircleCollider2D>().FindAll(Live);
			var centres = all.ConvertAll(c => (Vector2)c.transform.position);
			var radii = all.ConvertAll(c => c.radius * Mathf.Abs(c.transform.lossyScale.x));
			var now = new HashSet<(int, int)>();
			var entered = new List<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					if (Vector2.Distance(centres[i], centres[j]) < radii[i] + radii[j])
					{
						var key = (Math.Min(all[i].id, all[j].id), Math.Max(all[i].id, all[j].id));
						now.Add(key);
						if (!touching.Contains(key))
						{
							entered.Add((all[i], all[j]));
						}
					}
				}
			}
			touching = now;
			// Each side is told only while both are still live: the first call may hide or destroy one.
			foreach (var (a, b) in entered)
			{
				if (Live(a) && Live(b))
				{
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
				}
				if (Live(a) && Live(b))
				{
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum KeyCode { Escape }

	// The pointer and keys, set by the start's commands; a key is down for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool pointerHeld;
		public static KeyCode? keyDown;
		public static bool GetMouseButton(int button) => pointerHeld;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		// Set by Quit; the start then sends OnApplicationQuit and ends.
		public static bool quitting;
		public static void Quit() => quitting = true;
	}

	// Kept in a file in the working directory, so a second start finds the first's values.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Registers an asset; a GameObject leaves the world and becomes a prefab.
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject g)
			{
				Engine.roots.Remove(g);
			}
		}

		public static Object Load(string path, Type systemTypeInstance) =>
			assets.TryGetValue(path, out Object a) && systemTypeInstance.IsInstanceOfType(a) ? a : null;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool paused;
		public void Pause() => paused = true;
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && gameObject.activeInHierarchy)
			{
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	// Orthographic, size 1, looking at its own position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float k = Screen.height / 2f / orthographicSize;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => Engine.active;
		// Switches at the end of the frame.
		public static void LoadSceneAsync(string sceneName) => Engine.pending = sceneName;
	}
}
