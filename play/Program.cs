using System;
using System.IO;

// dotnet run --project play -- [scene] [--save DIR] [--data DIR]: loads the scene (default: build index 0), then reads
// one command a line from standard input and prints what the game logged or loaded.
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = null, save = null, data = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else scene = args[i];
		}
		Host host = new Host(save ?? Path.Combine(Host.RepoRoot(), "save"), data);
		host.Output = Console.WriteLine;
		host.Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			host.Run(line);
		}
		return 0;
	}
}
