// Runs the game through the host as a player would: a scene from the host's scene list, the
// host's commands, and what they print. Each run gets its own PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GameHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();
	StringWriter output = new StringWriter();

	public Play(string scene)
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
		if (FB.IsLoggedIn) FB.LogOut();
		Fader.FadeIn = Fader.FadeOut = false;
		GameStateManager.isLoading = GameStateManager.isLoadingScores = false;
		Start(scene);
	}

	/// <summary>Starts the scene again (a new run), with the same PlayerPrefs.</summary>
	public void Start(string scene)
	{
		Console.SetOut(output);
		Commands.Start(Array.IndexOf(Scenes.Names, scene));
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		output = new StringWriter();
		Console.SetOut(output);
		foreach (string command in commands) Commands.Run(command);
		return output.ToString();
	}

	/// <summary>What `show` prints for the object of that name ("" when it is not shown).</summary>
	public string Shown(string name)
	{
		string line = Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
		return line == null ? "" : line.Substring(name.Length + 2).TrimEnd('\r');
	}

	public string Pref(string key)
	{
		string line = File.ReadAllLines(prefs).FirstOrDefault(l => l.StartsWith(key + "\t"));
		return line == null ? null : line.Substring(key.Length + 1);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
