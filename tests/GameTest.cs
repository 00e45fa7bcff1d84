using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh from empty preferences and drives it with the start's commands.
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Program.Load();
	}

	protected static void Run(params string[] commands) => Array.ForEach(commands, Program.Run);
	protected static T Get<T>(string path) where T : Component => Program.Find(path).GetComponent<T>();
	protected static string Text(string path) => Get<UILabel>(path).text;
	protected static bool Shown(string path) => Program.Find(path).gameObject.activeInHierarchy;
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	// Runs frames until the condition holds, for at most that many seconds.
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int frame = 0; frame < seconds * 60 && !condition(); frame++)
		{
			Engine.Frame();
		}
		return condition();
	}

	protected int Count(string printed) => output.ToString().Split(printed).Length - 1;

	protected GameManager game;
	protected RoleFunction player;

	// Starts a match from the menu. The computer roles are stopped and parked at the far edges and
	// the diamonds cleared, so that a test places what it needs; the player stands at (-650, 0)
	// and no one has scored yet.
	protected void StartMatch(bool parked = true)
	{
		Run("wait 2", "click Menu/menuFace/startBtn", "wait 0.5");
		game = Get<GameManager>("Game");
		player = game.teamA[0].GetComponent<RoleFunction>();
		player.transform.localPosition = new Vector2(-650, 0);
		player.curScore = 0;
		if (!parked)
		{
			return;
		}
		DiamondManager diamonds = Get<DiamondManager>("Game/DiamondManager");
		diamonds.enabled = false;
		foreach (Transform d in diamonds.transform)
		{
			UnityEngine.Object.Destroy(d.gameObject);
		}
		for (int i = 1; i < 5; i++)
		{
			Park(game.teamA[i], -900, 400 * i - 1000);
			Park(game.teamB[i], 900, 400 * i - 1000);
		}
		Park(game.teamB[0], 900, 1000);
	}

	protected static RoleFunction Park(Transform role, float x, float y)
	{
		role.GetComponent<AI>().enabled = false;
		role.localPosition = new Vector2(x, y);
		RoleFunction rf = role.GetComponent<RoleFunction>();
		rf.curScore = 0;
		return rf;
	}

	// The victim is put 100 in front of the attacker, whose paw then swings.
	protected static void Hit(RoleFunction attacker, RoleFunction victim)
	{
		victim.transform.localPosition = attacker.transform.localPosition + attacker.transform.up * 100;
		attacker.paw.SetActive(true);
		Run("wait 0.1");
	}
}
