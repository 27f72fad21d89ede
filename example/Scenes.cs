// The example's scenes: each sets what Unity's inspector would, runs frames, taps where a user
// would and prints what the scripts produced. The Build methods are shared with the tests.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes {

	/// <summary>
	/// Builds a diamond whose corners sit one unit out on each axis, starting at the top and going
	/// clockwise; the triangles (0, 1, 2) and (0, 2, 3) meet along the vertical diagonal. Each call
	/// makes a new Mesh.
	/// </summary>
	static Mesh Outline () {
		Mesh m = new Mesh ();
		m.vertices = new Vector3[] { new Vector3 (0, 1, 0), new Vector3 (1, 0, 0), new Vector3 (0, -1, 0), new Vector3 (-1, 0, 0) };
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		return m;
	}

	/// <summary>
	/// Sets each mesh script's public fields the way the inspector would and runs no frame, so
	/// every value is in place before the scripts first run; callers advance time afterwards.
	/// </summary>
	public static void BuildMeshes () {
		cube_mesh cube = (cube_mesh)Host.Make ("cube", "Untagged", 0, 0, "cube_mesh").GetComponent ("cube_mesh");
		cube.size = 1;
		cube.width = 0.5f;
		circle_mesh circle = (circle_mesh)Host.Make ("circle", "Untagged", 0, 0, "circle_mesh").GetComponent ("circle_mesh");
		circle.size = 1;
		circle.width = 0.2f;
		circle.num = 7;
		circle.dx = 0.01f;
		circle.dy = 0.01f;
		mesh_try prism = (mesh_try)Host.Make ("prism", "Untagged", 0, 0, "mesh_try").GetComponent ("mesh_try");
		prism.size = 1;
		prism.width = 0.5f;
		Mesh_2to3 two3 = (Mesh_2to3)Host.Make ("2to3", "Untagged", 0, 0, "Mesh_2to3").GetComponent ("Mesh_2to3");
		Mesh_2to4 two4 = (Mesh_2to4)Host.Make ("2to4", "Untagged", 0, 0, "Mesh_2to4").GetComponent ("Mesh_2to4");
		// Chained assignment gives both scripts the same outline Mesh and the same three Material
		// objects, not copies.
		two3.trafaret = two4.trafaret = Outline ();
		two3.face_mat = two4.face_mat = new Material { name = "face material" };
		two3.back_mat = two4.back_mat = new Material { name = "back material" };
		two3.ring_mat = two4.ring_mat = new Material { name = "ring material" };
		// The sprite object carries both the collider and SpriteToMesh; its triangle is set on the
		// collider, and Meshes never prints this object.
		PolygonCollider2D polygon = (PolygonCollider2D)Host.Make ("sprite", "Untagged", 0, 0, "PolygonCollider2D", "SpriteToMesh").GetComponent ("PolygonCollider2D");
		polygon.points = new Vector2[] { new Vector2 (0, 1), new Vector2 (1, -1), new Vector2 (-1, -1) };
	}

	/// <summary>
	/// Expects go to have a MeshFilter with a mesh, and a material on any MeshRenderer; renderer
	/// and collider may be missing. The triangle count is the index count over three, so Outline's
	/// six indices give 2.
	/// </summary>
	static void PrintMesh (string indent, GameObject go) {
		Mesh m = ((MeshFilter)go.GetComponent ("MeshFilter")).mesh;
		Vector3[] v = m.vertices;
		// The range stops at the vertex count, so a mesh with fewer than four vertices prints them
		// all and an empty one prints nothing after the label.
		Console.WriteLine (indent + go.name + ": mesh \"" + m.name + "\", " + v.Length + " vertices, " + m.triangles.Length / 3 + " triangles; first vertices " + string.Join (" ", Array.ConvertAll (v[..Math.Min (4, v.Length)], p => p.ToString ())));
		MeshRenderer r = (MeshRenderer)go.GetComponent ("MeshRenderer");
		MeshCollider c = (MeshCollider)go.GetComponent ("MeshCollider");
		if (r != null) Console.WriteLine (indent + "  material: " + r.material.name);
		if (c != null) Console.WriteLine (indent + "  collider: " + (c.convex ? "convex" : "not convex"));
	}

	public static void Meshes () {
		BuildMeshes ();
		Host.Frame ();
		foreach (string name in new string[] { "cube", "circle", "prism", "2to3", "2to4" }) {
			GameObject go = Host.Named (name);
			// An object without its own MeshFilter prints only its name, as a heading for the
			// face, back and ring children below it.
			if (go.GetComponent ("MeshFilter") != null) PrintMesh ("", go);
			else Console.WriteLine (name + ":");
			foreach (string child in new string[] { "face", "back", "ring" }) {
				if (go.transform.Find (child) != null) PrintMesh ("  ", go.transform.Find (child).gameObject);
			}
		}
	}

	/// <summary>
	/// Fills a 20 by 20 gradient: red grows with x and green with y, from 0 at index 0 to 1 at
	/// index 19, and blue is 0.8 where x is below 10 and 0.2 elsewhere. Pixel (12, 12) is about
	/// (0.632, 0.632, 0.2).
	/// </summary>
	public static Example BuildImage () {
		GameObject cube = Host.Make ("cube", "Untagged", 0, 0, "MeshRenderer");
		cube.renderer.material = new Material ();
		Texture2D tex = new Texture2D (20, 20);
		for (int y = 0; y < 20; y++) {
			for (int x = 0; x < 20; x++) tex.SetPixel (x, y, new Color (x / 19f, y / 19f, x < 10 ? 0.8f : 0.2f));
		}
		Example ex = (Example)Host.Make ("example", "Untagged", 0, 0, "Example").GetComponent ("Example");
		ex.tex = tex;
		ex.cube = cube;
		return ex;
	}

	public static void Image () {
		Example ex = BuildImage ();
		Host.Run (0.25f);
		foreach (string button in new string[] { "Grayscale", "Negative", "Pixelate", "Sepia" }) {
			Host.Click (button);
			// Read after each click; ImageTests shows it is a processed copy, so ex.tex keeps the
			// original colours printed left of each arrow.
			Texture2D shown = ex.cube.renderer.material.mainTexture;
			Console.WriteLine (button + ": cube turned to " + ex.cube.transform.eulerAngles.y + " degrees about Y");
			// Diagonal samples: 0 and 7 fall where blue is 0.8, 12 and 19 where it is 0.2, and 0
			// and 19 are opposite corners.
			foreach (int p in new int[] { 0, 7, 12, 19 }) {
				Console.WriteLine ("  pixel (" + p + ", " + p + "): " + ex.tex.GetPixel (p, p) + " -> " + shown.GetPixel (p, p));
			}
		}
	}

	public static void BuildBehaviours () {
		GameObject text = Host.Make ("text", "Untagged", 0, 0, "TextMesh", "TextBehav");
		((TextBehav)text.GetComponent ("TextBehav")).full_str = "Hello, bee!";
		Host.Make ("corrector", "Untagged", 0, 0, "Corrector");
		((TaskMove)Host.Make ("taskmove", "Untagged", 0, 0, "TaskMove").GetComponent ("TaskMove")).dstYU = 1;
		Host.Make ("gocol", "Untagged", 0, 0, "GoCol");
		Line_Test line = (Line_Test)Host.Make ("line", "Untagged", 0, 0, "Line_Test").GetComponent ("Line_Test");
		line.lineMaterial = new Material ();
		line.frontTex = new Texture2D (1, 1);
	}

	public static void Behaviours () {
		BuildBehaviours ();
		GameObject text = Host.Named ("text"), corrector = Host.Named ("corrector"), taskmove = Host.Named ("taskmove");
		// Positions are printed after this first frame; BehaviourTests finds the corrector already
		// at y = -4.9 by then.
		Host.Frame ();
		Console.WriteLine ("Corrector starts at " + corrector.transform.position + ", TaskMove at " + taskmove.transform.position);
		for (int i = 1; i <= 40; i++) {
			Host.Frame ();
			if (i % 10 == 0) Console.WriteLine ("frame " + i + ": text \"" + ((TextMesh)text.GetComponent ("TextMesh")).text + "\"");
		}
		((TextBehav)text.GetComponent ("TextBehav")).MakeClear ();
		Host.Run (0.5f);
		Console.WriteLine ("after MakeClear, 10 frames: text \"" + ((TextMesh)text.GetComponent ("TextMesh")).text + "\"");
		((TaskMove)taskmove.GetComponent ("TaskMove")).dstYD = 0.5f;
		Host.Run (1);
		Console.WriteLine ("Corrector ends at " + corrector.transform.position + ", TaskMove (up 1, then down 0.5) at " + taskmove.transform.position);
		// Write leaves the line open, so the line GoCol logs (privet, in BehaviourTests) finishes
		// it.
		Console.Write ("GoCol on a collision says: ");
		Host.Named ("gocol").SendMessage ("OnCollisionEnter", new Collision (), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The level's objects and prefabs, in the scene "level" or "tutorial".
	/// </summary>
	public static lvlgenerator BuildLevel (string level) {
		// BuildLevel begins the scene itself, unlike BuildBehaviours and BuildImage, whose callers
		// call Host.Begin first.
		Host.Begin (level);
		GameObject go = Host.Make ("level", "Untagged", 0, 0, "AudioSource", "lvlgenerator");
		lvlgenerator lvl = (lvlgenerator)go.GetComponent ("lvlgenerator");
		lvl.mpp = Host.Data ("levels.xml");
		lvl.my_spdrs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Three signal prefabs whose sptype equals their index; LevelTests sees the first
			// signal spawn with type 0 and its kill counted in sgn_kill0. Their game component is
			// what Signal and PrintLevel use to tell signals from bees, which share the enemy tag.
			lvl.my_spdrs[i] = Host.Prefab ("signal" + i, "enemy", "MeshCollider", "game");
			((game)lvl.my_spdrs[i].GetComponent ("game")).sptype = i;
		}
		lvl.Bbee = Host.Prefab ("bee", "enemy", "MeshCollider", "beefly");
		((beefly)lvl.Bbee.GetComponent ("beefly")).who = "ai";
		lvl.vzriv = Host.Prefab ("explosion", "Untagged", "Death");
		((Death)lvl.vzriv.GetComponent ("Death")).timer = 0.5f;
		lvl.yt = Host.Prefab ("lose", "Untagged", "TextMesh");
		((TextMesh)lvl.yt.GetComponent ("TextMesh")).text = "You lose";
		// Slot 0 is null; PrintLevel reports clear weather when no weather-tagged object exists.
		lvl.wthrs = new GameObject[] { null, Host.Prefab ("rain", "weather"), Host.Prefab ("snow", "weather") };
		lvl.fog = Host.Prefab ("fog", "weather_c");
		lvl.lis = Host.Prefab ("leaves", "listva");
		lvl.tutPrefab = Host.Prefab ("hint", "Untagged");
		lvl.mybuttonskin = new GUISkin ();
		lvl.abileskin = new GUISkin ();
		lvl.saveskin = new GUISkin ();
		lvl.linemat = new Material ();
		// A fog object present from the start; LevelTests finds no weather_c object left after
		// 20.1 seconds.
		Host.Make ("fog", "weather_c", 0, 0);
		((beefly)Host.Make ("bee", "Player", 0, -3, "beefly").GetComponent ("beefly")).who = "player";
		Host.Make ("shield", "shield", 0, -3, "MeshRenderer", "HideObj");
		Vector3 pause = Camera.main.ScreenToWorldPoint (new Vector3 (748, 420, 1));
		Host.Make ("pause", "pause_on", pause.x, pause.y, "SpriteRenderer", "MeshCollider").transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		((SpriteRenderer)Host.Make ("pause off", "pause_off", pause.x, pause.y, "SpriteRenderer").GetComponent ("SpriteRenderer")).enabled = false;
		// The armor button is the collider tagged n0 that Level and the tests tap; the on and off
		// sprites at the same spot show its state.
		Host.Make ("armor button", "n0", -7.5f, -4, "MeshCollider");
		Host.Make ("armor on", "armor_on", -7.5f, -4, "SpriteRenderer");
		Host.Make ("armor off", "armor_off", -7.5f, -4, "SpriteRenderer");
		foreach (string tag in new string[] { "laser_text", "sphere_text", "armor_text" }) Host.Make (tag, tag, 0, 0, "TextMesh");
		if (level == "tutorial") {
			TestCntrl tut = (TestCntrl)Host.Make ("tutorial", "tutorial", 0, 4, "TextMesh", "TextBehav", "TestCntrl").GetComponent ("TestCntrl");
			tut.messages = new string[] { "Fly left and right", "Stay in the middle", "Dodge for 20 seconds", "Shoot five signals", "Turn the shield on", "Well done!" };
			((TextBehav)tut.GetComponent ("TextBehav")).speed = 1;
		}
		return lvl;
	}

	public static GameObject Signal () {
		// Returns the first enemy-tagged object with a game component, or null when there is none,
		// so bees, which share the enemy tag, are never returned.
		return Array.Find (GameObject.FindGameObjectsWithTag ("enemy"), e => e.GetComponent ("game") != null);
	}

	static string Text (string tag) {
		return ((TextMesh)GameObject.FindGameObjectWithTag (tag).GetComponent ("TextMesh")).text;
	}

	static bool Shown (string tag) {
		return GameObject.FindGameObjectWithTag (tag).renderer.enabled;
	}

	static void PrintLevel (float t, lvlgenerator lvl) {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy");
		int signals = Array.FindAll (enemies, e => e.GetComponent ("game") != null).Length;
		GameObject weather = GameObject.FindGameObjectWithTag ("weather");
		Console.WriteLine ("t=" + t + "s: " + signals + " signals, " + (enemies.Length - signals) + " bees; weather " + (weather == null ? "clear" : weather.name) + ", fog " + GameObject.FindGameObjectsWithTag ("weather_c").Length + ", leaves " + GameObject.FindGameObjectsWithTag ("listva").Length);
		Console.WriteLine ("  HUD: " + Host.Drawn () + "; laser " + Text ("laser_text") + ", shield " + Text ("sphere_text") + ", armor " + Text ("armor_text"));
	}

	static string Counters () {
		string s = "";
		foreach (string key in new string[] { "sgn_kill", "sgn_kill0", "sgn_kill1", "sgn_kill2", "bee_kill" }) s += key + "=" + PlayerPrefs.GetInt (key) + " ";
		return s;
	}

	public static void Level () {
		lvlgenerator lvl = BuildLevel ("level");
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		// Runs the level one simulated second per step for at most 90 steps, stopping once a scene
		// change is asked for, as the lose screen's tap does.
		for (int s = 1; s <= 90 && Application.levelAsked == null; s++) {
			Host.Run (1);
			GameObject signal = Signal ();
			if ((s == 10 || s == 25) && signal != null) {
				Console.WriteLine ("tap on " + signal.name + " with " + lvl.hits + " hits:");
				Host.TapObject (signal);
				Console.WriteLine ("  the signal is " + (Array.IndexOf (GameObject.FindGameObjectsWithTag ("enemy"), signal) < 0 ? "gone" : "still there") + "; hits " + lvl.hits + "; " + Counters ());
			}
			// Two taps in a row: the first pauses (volume 0), the second resumes, as
			// PauseButtonPausesAndResumes checks.
			if (s == 12 || s == 13) {
				Host.Tap (748, 420);
				Console.WriteLine ("tap on pause: pause sprite " + Shown ("pause_on") + ", resume sprite " + Shown ("pause_off") + ", volume " + AudioListener.volume);
			}
			if (s == 15 || s == 16) {
				Host.TapObject (GameObject.FindGameObjectWithTag ("n0"));
				Console.WriteLine ("tap on armor: armor on " + Shown ("armor_on") + ", off " + Shown ("armor_off") + ", shield shown " + Shown ("shield") + ", shield time " + lvl.spheretimer);
			}
			if (s % 10 == 0) PrintLevel (s, lvl);
			if (s == 78) {
				// Sends collisions until the level reports the bee dead; the count depends on the
				// lives the saved grades give, two in CollisionsEndTheRunAndSaveIt.
				while (lvl.beealive) {
					player.SendMessage ("OnCollisionEnter", new Collision (), SendMessageOptions.DontRequireReceiver);
					Console.WriteLine ("collision: the bee has " + ((beefly)player.GetComponent ("beefly")).lives + " lives left");
				}
			}
			// The lose text appears about four seconds after the bee dies; LevelTests finds it
			// between 3.9 and 4.1 seconds.
			GameObject lose = Host.Named ("lose(Clone)");
			if (lose != null) {
				Console.WriteLine ("lose text: \"" + ((TextMesh)lose.GetComponent ("TextMesh")).text.Replace ("\n", "|") + "\"");
				Console.WriteLine ("saved: days " + PlayerPrefs.GetInt ("days") + ", points " + PlayerPrefs.GetInt ("points") + ", best miles " + PlayerPrefs.GetInt ("miles") + ", miles_ " + PlayerPrefs.GetInt ("miles_") + ", armore " + PlayerPrefs.GetInt ("armore"));
				// A tap at (400, 240) on the lose screen asks for the menu scene, which ends the
				// loop at its next check.
				Host.Tap (400, 240);
			}
		}
		Console.WriteLine ("scene asked for: " + Application.levelAsked);
	}

	static int Stage (TestCntrl tut) {
		// The index of the first true flag; when several are true the lowest wins, and -1 means
		// none is set.
		return Array.IndexOf (new bool[] { tut.firstM, tut.secondM, tut.thirdM, tut.fourthM, tut.fifthM, tut.sixthM }, true);
	}

	public static void Tutorial () {
		lvlgenerator lvl = BuildLevel ("tutorial");
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		TestCntrl tut = (TestCntrl)GameObject.FindGameObjectWithTag ("tutorial").GetComponent ("TestCntrl");
		int stage = -1;
		bool played = false;
		for (int f = 0; f < 4000 && PlayerPrefs.GetInt ("istut") < 1; f++) {
			// Printed whenever Stage changes, counted from one; the time assumes every step lasts
			// one Time.deltaTime.
			if (Stage (tut) != stage) Console.WriteLine ("t=" + f * Time.deltaTime + "s: stage " + (Stage (tut) + 1) + " begins; signals hit so far " + lvl.sgnHit);
			stage = Stage (tut);
			// In stage 0 the player swings from x = -7 (steps 0 to 19 of each 40) to x = 7 (steps
			// 20 to 39); otherwise it stays at 0.
			player.transform.position = new Vector3 (stage == 0 ? (f % 40 < 20 ? -7 : 7) : 0, 0, 0);
			GameObject signal = Signal ();
			// From stage 2 on, signals are shot until five have been hit; in stage 4, the shield
			// stage, the armor button is tapped while armA is false. A tap takes the place of the
			// plain frame in that step.
			if (stage >= 2 && signal != null && lvl.sgnHit < 5) Host.TapObject (signal);
			else if (stage == 4 && !lvl.armA) Host.TapObject (GameObject.FindGameObjectWithTag ("n0"));
			else Host.Frame ();
			// Printed once when playF turns true, not on every step it stays true.
			if (tut.playF && !played) Console.WriteLine ("  message shown: \"" + Text ("tutorial") + "\"");
			played = tut.playF;
		}
		Console.WriteLine ("istut = " + PlayerPrefs.GetInt ("istut") + "; hits " + lvl.hits + ", signals hit " + lvl.sgnHit);
	}

	public static upgradegui BuildUpgrade () {
		GameObject go = Host.Make ("upgrade", "Untagged", 0, 0, "AudioSource", "upgradegui");
		upgradegui up = (upgradegui)go.GetComponent ("upgradegui");
		up.mybuttonskin = new GUISkin ();
		up.skinupgrade = new GUISkin ();
		up.abilpic1off = up.abilpic2off = up.abilpic3off = up.abilpic1on = up.abilpic2on = up.abilpic3on = up.abilpic1act = up.abilpic2act = up.abilpic3act = new Texture2D (1, 1);
		up.j1 = Host.Make ("background", "Untagged", 0, 0).transform;
		// These prefabs are tagged pal, shield and ramka, the tags Upgrade looks up for abilities
		// 1, 2 and 3.
		up.palochka = Host.Prefab ("stick", "pal");
		up.sph = Host.Prefab ("sphere", "shield", "MeshRenderer", "Death");
		up.rmk = Host.Prefab ("frame", "ramka", "SpriteRenderer");
		return up;
	}

	public static void Upgrade () {
		BuildUpgrade ();
		Host.Run (2);
		Console.WriteLine ("with " + PlayerPrefs.GetInt ("points") + " points saved: " + Host.Drawn ());
		foreach (int ability in new int[] { 0, 2, 1 }) {
			if (Application.levelAsked != null) break;
			Console.WriteLine ("click ability " + (ability + 1) + ":");
			Host.Click ("", ability + 1);
			for (int f = 0; f < 60 && Application.levelAsked == null; f++) {
				// The tag comes from the ability index: 0 gives pal, 1 shield, 2 ramka.
				GameObject anim = GameObject.FindGameObjectWithTag (new string[] { "pal", "shield", "ramka" }[ability]);
				if (f % 5 == 0) Console.WriteLine ("  t=" + f * Time.deltaTime + "s: " + (anim == null ? "no animation" : anim.name + (anim.renderer != null ? " shown " + anim.renderer.enabled : "")));
				Host.Frame ();
			}
			Console.WriteLine ("  saved: points " + PlayerPrefs.GetInt ("points") + ", grades " + PlayerPrefs.GetInt ("grade0") + " " + PlayerPrefs.GetInt ("grade1") + " " + PlayerPrefs.GetInt ("grade2") + "; " + Host.Drawn ());
		}
		Console.WriteLine ("scene asked for: " + Application.levelAsked);
	}

	public static TasksInt BuildTasks () {
		TasksInt tasks = (TasksInt)Host.Make ("tasks", "Untagged", 0, 0, "TasksInt").GetComponent ("TasksInt");
		tasks.mpp = Host.Data ("tasks.xml");
		tasks.gbn = Host.Prefab ("panel", "shop", "TaskMove");
		for (int i = 0; i < 3; i++) {
			GameObject frame = Host.Make ("task" + i, "n" + i, 0, -i, "SpriteRenderer");
			// The text child must be made first: PrintTasks reads it as child 0, and finds yes by
			// name.
			Host.Make ("text", "Untagged", 0, 0, "TextMesh").transform.parent = frame.transform;
			Host.Make ("yes", "Untagged", 0, 0, "SpriteRenderer").transform.parent = frame.transform;
			Host.Make ("no", "Untagged", 0, 0, "SpriteRenderer").transform.parent = frame.transform;
			frame.transform.parent = tasks.gbn.transform;
		}
		Object.DestroyObject (tasks.gbn);
		return tasks;
	}

	static void PrintTasks () {
		for (int i = 0; i < 3; i++) {
			Transform frame = GameObject.FindGameObjectWithTag ("n" + i).transform;
			Console.WriteLine ("  task " + i + " (level " + PlayerPrefs.GetInt ("num" + i) + "): \"" + ((TextMesh)frame.GetChild (0).GetComponent ("TextMesh")).text.Replace ("\n", "|") + "\" " + (frame.Find ("yes").renderer.enabled ? "done" : "not done"));
		}
		Console.WriteLine ("  points " + PlayerPrefs.GetInt ("points") + ", round " + PlayerPrefs.GetInt ("tasks"));
	}

	public static void Tasks () {
		BuildTasks ();
		Host.Frame ();
		// After one frame no shop-tagged panel exists when the tutorial has not been passed, and
		// the scene stops there.
		if (GameObject.FindGameObjectWithTag ("shop") == null) {
			Console.WriteLine ("no task panel: the tutorial is not passed (istut " + PlayerPrefs.GetInt ("istut") + ")");
			return;
		}
		Transform panel = GameObject.FindGameObjectWithTag ("shop").transform;
		PrintTasks ();
		int round = PlayerPrefs.GetInt ("tasks");
		for (int f = 1; f <= 200; f++) {
			Host.Frame ();
			if (f % 20 == 0) Console.WriteLine ("frame " + f + ": panel at " + panel.position);
			// A change in the saved round counter marks a finished round; round is updated so each
			// change prints once.
			if (PlayerPrefs.GetInt ("tasks") != round) {
				Console.WriteLine ("all tasks done: the reward is paid and the next round is drawn");
				PrintTasks ();
				round = PlayerPrefs.GetInt ("tasks");
			}
		}
	}
}
