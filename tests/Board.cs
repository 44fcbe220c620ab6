using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A scene built by the host's own code, driven by the host's commands
public class Board
{
	public readonly StringWriter Output = new StringWriter();
	public readonly Runner Runner;

	public Board(string scene = "editor", string session = null)
	{
		// Scenes, EngineHost and ObjectManager are static, so only one board can run at a time and
		// tests run one after another.
		Scenes.Build(scene);
		Runner = new Runner(Output) { Session = session };
		Runner.Run("wait 0"); // the first command lets the board settle
	}

	// Runs the commands, checks that no script threw, and answers what `show` prints
	public string Do(params string[] commands)
	{
		foreach (string c in commands) Runner.Run(c);
		// Errors are checked once after the whole batch, so a failure does not say which command
		// threw.
		Assert.Empty(Runner.Errors);
		return Runner.Show();
	}
}
