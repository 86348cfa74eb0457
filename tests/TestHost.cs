using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the host does, with saved preferences in a file of the tests' own, and runs
/// host commands.
/// </summary>
public static class TestHost
{
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId + ".prefs");

	/// <summary>A fresh start: nothing left of the last test, preferences empty unless kept.</summary>
	public static void Boot(string scene, bool keepPrefs = false)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = PrefsFile;
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Host.RegisterScenes();
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Execute(command);
	}
}
