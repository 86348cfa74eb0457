using System;
using UnityEngine;

/// <summary>
/// Starts the game in the scene named on the command line, runs a first frame, then carries out
/// one command a line from standard input until it ends.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.WriteLine("usage: dotnet run --project play -- SCENE");
			return 2;
		}
		Host.RegisterScenes();
		Host.Execute("load " + args[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Execute(line);
		}
		return 0;
	}
}
