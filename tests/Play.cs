using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens a level as the example does and drives it with the example's typed commands; the engine's
// state is static, so tests run one at a time.
public static class Play
{
	// Opens the level, runs the lines and returns what was printed.
	public static string Open(int level, params string[] lines)
	{
		return Capture(() => Program.Open(level)) + Run(lines);
	}

	// Runs the lines and returns what they printed.
	public static string Run(params string[] lines)
	{
		return Capture(() =>
		{
			foreach (string line in lines)
				Program.Do(line);
		});
	}

	static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// An object by path, inactive ones too.
	public static GameObject Find(string path)
	{
		return Engine.Find(path, true);
	}
}
