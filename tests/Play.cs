using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A host on a fresh save folder and a copy of the packaged data, as a new player starts it.</summary>
public class Play : IDisposable
{
	public readonly Host Host;
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public Play(string scene = null, Action before = null)
	{
		string data = Path.Combine(Dir, "data");
		Directory.CreateDirectory(Path.Combine(data, "assets"));
		foreach (string f in Directory.GetFiles(Path.Combine(Host.RepoRoot(), "data", "assets"))) File.Copy(f, Path.Combine(data, "assets", Path.GetFileName(f)));
		Host = new Host(Path.Combine(Dir, "save"), data);
		if (before != null) before();
		Host.Start(scene);
	}

	/// <summary>A new player's progress file holding these funds.</summary>
	public static Action Funds(uint funds) { return () => { new UserProgress().Create(); new UserProgress().incrementAptaFundsToFile(funds); }; }

	public static bool Active(string path) { GameObject g = GameObject.Find(path); return g != null; }

	public string Run(params string[] commands) { return string.Join("\n", commands.SelectMany(c => Host.Run(c))); }

	public void Dispose() { try { Directory.Delete(Dir, true); } catch (IOException) { } }
}
