using System;

// The start: it will build the scenes, run the frame loop and take the user's taps (see DESIGN.md).
public static class Program
{
	public static int Main(string[] a_Args)
	{
		Console.WriteLine("The start is not joined yet: the game's scripts do not all build.");
		return 0;
	}
}
