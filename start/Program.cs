// The engine player's part: registers the scenes (Start 0, Menu 1, Game 2) and the Resources
// assets, loads build index 0, then reads one typed command a line and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Static constructor of the program that the engine player runs. It registers the three scenes and
/// builds the assets before Main runs, so that Load has a scene list and GameManager and
/// DiamondManager find their prefabs through Resources.
/// </summary>
public static class Program
{
	static Program()
	{
		Engine.AddScene("Start", Scenes.Start);
		Engine.AddScene("Menu", Scenes.Menu);
		Engine.AddScene("Game", Scenes.Game);
		// Build holds back waking while Assets runs. Resources.Add then takes each prefab out of
		// the roots, so no prefab is woken, started or updated.
		Engine.Build(Scenes.Assets);
	}

	public static void Main()
	{
		// Clip names such as the ones in Scenes.Assets are not ASCII and are printed as "sound
		// <name>", so the console needs UTF-8.
		Console.OutputEncoding = Encoding.UTF8;
		Load();
		string line;
		// The loop stops on Application.Quit, on the end of input, or on a "quit" line. quitting
		// is checked before ReadLine, so no line is read after the game has quit.
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line.Trim());
			}
			catch (Exception e)
			{
				// A failed command prints its error and the loop goes on. GetBaseException unwraps
				// the exception that reflection wraps around a failing delegate.
				Console.WriteLine("error: " + e.GetBaseException().Message);
			}
		}
		// Only scripts on active objects get this message.
		Engine.Send("OnApplicationQuit");
	}

	public static void Load() => Engine.LoadScene(0);

	// Runs one command, then one frame.
	public static void Run(string line)
	{
		// For example, "click Menu/menuFace/startBtn" gives command "click" and rest
		// "Menu/menuFace/startBtn".
		string command = line.Split(' ')[0], rest = line.Substring(command.Length).Trim();
		switch (command)
		{
			case "wait":
				// Seconds are turned into 60 frames each, less the one frame that ends Run. "wait
				// 1" runs 59 frames here plus that one, 60 in all. "wait 0", or a negative time,
				// runs only the final frame.
				for (int i = (int)(float.Parse(rest, CultureInfo.InvariantCulture) * 60); i > 1; i--)
				{
					Engine.Frame();
				}
				break;
			case "click":
				// UIButton and UIPlaySound both receive OnClick, so one click runs the delegates
				// and prints the click sound.
				Shown(rest).gameObject.SendMessage("OnClick");
				break;
			case "type":
				// Because the split is in two, the text may hold spaces: "type A/b x y" writes "x
				// y". With no text the label is emptied.
				string[] pathText = rest.Split(' ', 2);
				Shown(pathText[0]).GetComponent<UILabel>().text = pathText.Length > 1 ? pathText[1] : "";
				break;
			case "touch":
				float[] xy = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				Input.mousePosition = new Vector3(xy[0], xy[1]);
				// The pointer stays held across frames until "release".
				Input.pointerHeld = true;
				break;
			case "release":
				Input.pointerHeld = false;
				break;
			case "key":
				// The key is down only for the frame that follows, because Engine.Frame clears it.
				Input.keyDown = Enum.Parse<KeyCode>(rest);
				break;
			case "pause":
			case "resume":
				Engine.Send("OnApplicationPause", command == "pause");
				break;
			case "show":
				foreach (GameObject g in rest == "" ? Engine.Roots : new[] { Shown(rest).gameObject })
				{
					Show(g.transform, "");
				}
				break;
			default:
				// An unknown command throws before the frame, so no frame runs.
				throw new ArgumentException("unknown command " + command);
		}
		Engine.Frame();
	}

	// The object at a path from a root object, e.g. Menu/menuFace/startBtn.
	public static Transform Find(string path)
	{
		// "Game/Camera/pawBtn" splits into the root name "Game" and the child path
		// "Camera/pawBtn".
		string[] parts = path.Split('/', 2);
		Transform root = Engine.Roots.Select(g => g.transform).FirstOrDefault(t => t.name == parts[0]);
		// The result is null when no root has that name or the child path is not found.
		return parts.Length == 1 || !root ? root : root.Find(parts[1]);
	}

	static Transform Shown(string path)
	{
		Transform t = Find(path);
		// An object that is hidden, or has a hidden parent, counts as not there, so clicking a
		// hidden button fails and does not fire it.
		return t && t.gameObject.activeInHierarchy ? t : throw new ArgumentException("not shown: " + path);
	}

	// Prints the active objects: the stand-in for the screen.
	static void Show(Transform t, string indent)
	{
		// A hidden object is skipped together with its whole subtree.
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		var line = new StringBuilder(indent + t.name + " " + t.localPosition);
		// The scale is printed only when it differs from 1, for example " scale 0.425".
		if (t.localScale.x != 1 || t.localScale.y != 1)
		{
			line.Append($" scale {t.localScale.x:0.####}");
		}
		foreach (Component c in t.GetComponents<Component>())
		{
			line.Append(c switch
			{
				UILabel l => $" \"{l.text}\"",
				UISprite s => $" sprite {s.spriteName}" + (s.enabled ? "" : " off"),
				AudioSource a => " audio " + (!a.enabled ? "off" : a.paused ? "paused" : "on"),
				UIWidget w when w.GetType() == typeof(UIWidget) => $" {w.width}x{w.height}",
				UIPlaySound p => p.enabled ? "" : " silent",
				_ => ""
			});
		}
		Console.WriteLine(line);
		foreach (Transform child in t)
		{
			Show(child, indent + "  ");
		}
	}
}
