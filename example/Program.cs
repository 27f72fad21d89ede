// The example host's entry: runs the named scenes in turn, in one process, so that they share
// PlayerPrefs as the game's scenes do.
using System;
using System.Collections.Generic;

public static class Program {

	public static int Main (string[] args) {
		Dictionary<string, Action> scenes = new Dictionary<string, Action> {
			{ "meshes", Scenes.Meshes }, { "image", Scenes.Image }, { "behaviours", Scenes.Behaviours }, { "tutorial", Scenes.Tutorial },
			{ "level", Scenes.Level }, { "upgrade", Scenes.Upgrade }, { "tasks", Scenes.Tasks }
		};
		if (args.Length == 0 || !Array.TrueForAll (args, scenes.ContainsKey)) {
			Console.WriteLine ("usage: dotnet run --project example -- SCENE [SCENE...]; scenes: " + string.Join (", ", scenes.Keys));
			return 1;
		}
		foreach (string scene in args) {
			Console.WriteLine ("=== scene " + scene);
			Host.Begin (scene);
			scenes[scene] ();
		}
		return 0;
	}
}
