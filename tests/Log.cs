using System;
using System.IO;
using Xunit;

// The scene and PlayerPrefs are static, as in Unity: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Log {

	/// <summary>
	/// What the scripts printed while the action ran.
	/// </summary>
	public static string Of (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
