// The start: does the engine's part. Loads scene 0 and runs the player's typed commands, one a line, until the
// input ends or the game quits. An optional first argument sets the platform, e.g. Android.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Host.Command(line); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}
}
