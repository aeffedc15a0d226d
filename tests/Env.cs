using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The tests run one at a time: the game and its host are static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Points the stand-in's Application paths at the repository's Assets folder and at a
/// temporary folder for saves, before any test runs.</summary>
static class Env
{
	public static readonly string Persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Init()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "Assets", "Resources"))) dir = Path.GetDirectoryName(dir);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir, "Assets"));
		Directory.CreateDirectory(Persistent);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Persistent);
	}
}
