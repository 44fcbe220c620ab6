/*
 * Runs a scripted session against a scene built in code. It parses the command-line flags, builds
 * the chosen scene, and feeds each script or standard-input line to a Runner. The exit code is 1
 * if any line threw or the engine reported an error, and 0 otherwise.
 */
using System;
using System.IO;
using UnityEngine;

// dotnet run --project host -- [--scene editor|viewer|phone|tablet] [--src URL] [--session N] [--log FILE] [SCRIPT]
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "editor", src = null, session = null, log = null, script = null;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
				case "--scene": scene = args[++i]; break;
				case "--src": src = args[++i]; break;
				case "--session": session = args[++i]; break;
				case "--log": log = args[++i]; break;
				// Any word that is not a flag is taken as the script path, and a later one
				// replaces an earlier one.
				default: script = args[i]; break;
			}
		}
		Scenes.Build(scene, src);
		EngineHost.PlayerLogPath = log;
		Runner runner = new Runner(Console.Out) { Session = session };
		TextReader input = script != null ? File.OpenText(script) : Console.In;
		int failed = 0;
		for (string line = input.ReadLine(); line != null; line = input.ReadLine()) {
			// A failing line is reported on standard error and counted, and the remaining lines
			// still run.
			try { runner.Run(line); }
			catch (Exception e) { failed++; Console.Error.WriteLine(line.Trim() + ": " + e.Message); }
		}
		return failed + runner.Errors.Count > 0 ? 1 : 0;
	}
}
