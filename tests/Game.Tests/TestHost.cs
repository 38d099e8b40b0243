using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the start's host in a fresh data folder, behind the licence gate where a test needs the game.</summary>
public static class TestHost
{
	public static GameHost Create()
	{
		UnityEngine.EngineHost.Log = TextWriter.Null;
		return new GameHost(Path.Combine(Path.GetTempPath(), "cricket-tests", Guid.NewGuid().ToString("N")));
	}
}
