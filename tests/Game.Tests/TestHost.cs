using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the start's host in a fresh data folder, behind the licence gate where a test needs the game.</summary>
public static class TestHost
{
	public static GameHost Create()
	{
		UnityEngine.EngineHost.Log = TextWriter.Null;
		UnityEngine.EngineHost.ResourcesRoot = ResourcesRoot();
		return new GameHost(Path.Combine(Path.GetTempPath(), "cricket-tests", Guid.NewGuid().ToString("N")));
	}

	/// <summary>src/Resources of this work tree, wherever the tests are built to.</summary>
	static string ResourcesRoot([CallerFilePath] string a_ThisFile = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(a_ThisFile), "..", "..", "src", "Resources"));
	}
}
