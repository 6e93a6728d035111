using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh with its own PlayerPrefs file, and reads what it printed.</summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Command(command);
	}

	protected static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

	protected static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>From the start screen through the choose screen and the loading into level n.</summary>
	protected static void Level(int n = 1, string platform = null)
	{
		if (n > 1) PlayerPrefs.SetInt("Level" + (n - 1), 1);
		Host.Start(platform);
		Run("click Start", "wait 0.1", "click Button_" + n, "wait 5.5");
		Assert.True(GameMain.GetInstance() != null);
	}

	protected static void WaitFor(Func<bool> done)
	{
		for (int frames = 0; !done(); frames++)
		{
			Assert.True(frames < 1000, "waited too long");
			Engine.Frame();
		}
	}

	protected static void Board() { Run("move Car 0 0 60 0", "wait 1.2", "click Door", "wait 6"); }

	/// <summary>Up to the last passenger's alighting.</summary>
	protected static void Alight() { Run("click Door", "move Car 0 0 160 0", "wait 1.2", "click Door"); }
}
