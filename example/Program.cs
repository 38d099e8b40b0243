using System;
using System.IO;

/// <summary>
/// Starts the build at scene 0 (the licence gate) and reads the user's part from standard input:
/// `click NAME [N]`, `type NAME TEXT`, `frames N`, `drag NAME X0 Y0 X1 Y1 [N]`. The screen is printed after each.
/// </summary>
public static class Program
{
	public static int Main(string[] a_Args)
	{
		UnityEngine.EngineHost.Log = TextWriter.Null;
		GameHost host = new GameHost(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CricketGame"));
		Console.Write(host.Start(GameHost.LicenceGateScene));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2)
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "click": Console.Write(host.Click(words[1], words.Length > 2 ? int.Parse(words[2]) : -1)); break;
				case "type": Console.Write(host.TypeText(words[1], words.Length > 2 ? words[2] : string.Empty)); break;
				case "frames": Console.Write(host.Frames(int.Parse(words[1]))); break;
				case "drag": float[] p = Array.ConvertAll(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)[2..], float.Parse); Console.Write(host.Drag(words[1], p[0], p[1], p[2], p[3], p.Length > 4 ? (int)p[4] : 10)); break;
				default: Console.WriteLine("commands: click NAME [N] | type NAME TEXT | frames N | drag NAME X0 Y0 X1 Y1 [N]"); break;
			}
		}
		return 0;
	}
}
