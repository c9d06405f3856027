// Each test loads a level with the example's builders and plays it through the example's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Reign.ScoreManager.Reset();
		Reign.InAppPurchaseManager.AnswerPaidForTests(false);
		Levels.Register();
	}

	// Loads the level and lets its buttons slide in.
	protected static void Load(int level)
	{
		Host.LoadLevel(level);
		Host.RunSeconds(1f);
	}

	protected static void Play(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	protected static GameObject Find(string name) { return Commands.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected static Transform Child(string name, int index) { return Find(name).transform.GetChild(index); }
	protected static SpinMasterDJ.Song Song { get { return SpinMasterDJ.Instance.CurrentSong; } }
	protected static bool OnScreen(string name) { return Commands.ScreenPoint(Find(name)) != null; }

	// The face a Digit shows.
	protected static string Shown(Digit digit) { return Array.Find(digit.Digits, d => d.activeInHierarchy).name; }

	protected static void Owned(params string[] items)
	{
		foreach (string item in items)
			PlayerPrefs.SetInt(item, 1);
	}

	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
