// The example host: does Unity's part for the game's scripts. It runs the frame loop, makes the
// objects that a scene would hold, and taps where a user would.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	static HashSet<GameObject> started = new HashSet<GameObject> ();

	/// <summary>
	/// One frame: new objects get Awake, then Start; then every started object gets Update, then OnGUI.
	/// </summary>
	public static void Frame () {
		List<GameObject> fresh = new List<GameObject> ();
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject))) if (started.Add (go)) fresh.Add (go);
		foreach (GameObject go in fresh) go.SendMessage ("Awake", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject go in fresh) go.SendMessage ("Start", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject))) if (started.Contains (go)) go.SendMessage ("Update", SendMessageOptions.DontRequireReceiver);
		GUI.drawn.Clear ();
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject))) if (started.Contains (go)) go.SendMessage ("OnGUI", SendMessageOptions.DontRequireReceiver);
		Input.buttonDown = null;
		Input.keyDown = KeyCode.None;
	}

	public static void Run (float seconds) {
		for (float t = 0; t < seconds - 0.001f && Application.levelAsked == null; t += Time.deltaTime) Frame ();
	}

	/// <summary>
	/// Empties the scene that the one before left and starts the named one.
	/// </summary>
	public static void Begin (string level) {
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject))) Object.DestroyObject (go);
		started.Clear ();
		Application.loadedLevelName = level;
		Application.levelAsked = null;
		Time.deltaTime = 0.05f;
	}

	public static GameObject Make (string name, string tag, float x, float y, params string[] components) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.transform.position = new Vector3 (x, y, 1);
		foreach (string c in components) go.AddComponent (c);
		return go;
	}

	/// <summary>
	/// A prefab: made like a scene object, then kept out of the scene, as Unity keeps its assets.
	/// </summary>
	public static GameObject Prefab (string name, string tag, params string[] components) {
		GameObject go = Make (name, tag, 0, 0, components);
		Object.DestroyObject (go);
		return go;
	}

	public static GameObject Named (string name) {
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject))) if (go.name == name) return go;
		return null;
	}

	public static TextAsset Data (string file) {
		return new TextAsset (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, file)));
	}

	public static void Tap (float x, float y) {
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.buttonDown = "Fire1";
		Frame ();
	}

	public static void TapObject (GameObject go) {
		Vector3 p = Camera.main.WorldToScreenPoint (go.transform.position);
		Tap (p.x, p.y);
	}

	/// <summary>
	/// Taps the middle of the n-th GUI element drawn last frame with this text.
	/// </summary>
	public static void Click (string text, int n = 0) {
		Rect r = GUI.drawn.FindAll (d => d.text == text)[n].rect;
		Tap (r.x + r.width / 2, Screen.height - r.y - r.height / 2);
	}

	public static string Drawn () {
		return string.Join (" / ", GUI.drawn.ConvertAll (d => d.kind + " \"" + d.text.Replace ("\n", "|") + "\""));
	}
}
