/*
 * Checks lvlgenerator and the level scene through xUnit. Start prepares each test: it clears the
 * saved values, stores the three upgrade grades the test names, builds the level, runs one frame
 * and keeps the generator in lvl. Tests then advance time, tap objects or screen points, send
 * collisions or set a key, and check spawned objects by tag, renderer states, HUD texts and saved
 * values.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests {
	lvlgenerator lvl;

	lvlgenerator Start (int hits, int shield, int lives) {
		// Clears all saved values first, so the counters and totals checked later count only this
		// test's run.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("grade0", hits);
		PlayerPrefs.SetInt ("grade1", shield);
		PlayerPrefs.SetInt ("grade2", lives);
		lvl = Scenes.BuildLevel ("level");
		Host.Frame ();
		return lvl;
	}

	static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	static bool Shown (string tag) {
		return GameObject.FindGameObjectWithTag (tag).renderer.enabled;
	}

	[Fact]
	public void SignalsSpawnOnTheLevelTimers () {
		Start (0, 0, 0);
		// The first signal appears between 2.8 and 3.1 seconds after the first frame, with type 0
		// and a depth between 20 and 30, and is gone within six more seconds.
		Host.Run (2.8f);
		Assert.Null (Scenes.Signal ());
		Host.Run (0.3f);
		GameObject signal = Scenes.Signal ();
		Assert.Equal (0, ((game)signal.GetComponent ("game")).sptype);
		Assert.InRange (signal.transform.position.z, 20, 30);
		Host.Run (6);
		Assert.DoesNotContain (signal, GameObject.FindGameObjectsWithTag ("enemy"));
	}

	[Fact]
	public void EnemyCapHoldsBackTheTimers () {
		// sgn_max is lowered after the first frame, and seven seconds still yield only one signal.
		Start (0, 0, 0).sgn_max = 1;
		Host.Run (7);
		Assert.Single (Array.FindAll (GameObject.FindGameObjectsWithTag ("enemy"), e => e.GetComponent ("game") != null));
	}

	[Fact]
	public void EnemyBeesComeBack () {
		Start (0, 0, 0);
		Host.Run (5.1f);
		GameObject bee = Array.Find (GameObject.FindGameObjectsWithTag ("enemy"), e => e.GetComponent ("beefly") != null);
		((beefly)bee.GetComponent ("beefly")).EnemyBeeDeath ();
		Host.Run (5.1f);
		Assert.Single (Array.FindAll (GameObject.FindGameObjectsWithTag ("enemy"), e => ((beefly)e.GetComponent ("beefly"))?.who == "ai"));
	}

	[Fact]
	public void WeatherFogAndLeavesCycle () {
		Start (0, 0, 0);
		Host.Run (20.1f);
		Assert.Equal ("rain(Clone)", GameObject.FindGameObjectWithTag ("weather").name);
		Assert.Equal (0, Count ("weather_c"));
		Host.Run (30);
		Assert.Equal (1, Count ("listva"));
		Host.Run (10);
		Assert.Equal (0, Count ("listva"));
	}

	[Fact]
	public void HudShowsDaysPointsMilesAndCounters () {
		Start (2, 1, 1);
		Host.Run (1);
		// Miles are points divided by four in integer arithmetic, so 10 points show 2 miles; the
		// day count starts at 0.
		Assert.Contains (GUI.drawn, d => d.text == "0-th day \n" + lvl.points + " points \n" + lvl.points / 4 + " miles");
		Assert.Equal ("2", ((TextMesh)GameObject.FindGameObjectWithTag ("laser_text").GetComponent ("TextMesh")).text);
		Assert.Equal ("8", ((TextMesh)GameObject.FindGameObjectWithTag ("sphere_text").GetComponent ("TextMesh")).text);
		Assert.Equal ("2", ((TextMesh)GameObject.FindGameObjectWithTag ("armor_text").GetComponent ("TextMesh")).text);
	}

	[Fact]
	public void ShotKillsTheSignalAndCountsIt () {
		Start (1, 0, 0);
		Host.Run (3.5f);
		GameObject signal = Scenes.Signal ();
		string log = Log.Of (() => Host.TapObject (signal));
		Assert.DoesNotContain (signal, GameObject.FindGameObjectsWithTag ("enemy"));
		// The shot is drawn as a two-point line starting at (400, 96).
		Assert.Contains ("VectorLine Line: 2 points from (400.0, 96.0)", log);
		Assert.Equal (new int[] { 0, 1, 1, 1 }, new int[] { lvl.hits, lvl.sgnHit, PlayerPrefs.GetInt ("sgn_kill"), PlayerPrefs.GetInt ("sgn_kill0") });
		Assert.NotNull (Host.Named ("explosion(Clone)"));
	}

	[Fact]
	public void NoShotWithoutHitsNorInThePauseButtonsArea () {
		Start (0, 0, 0);
		Host.Run (3.5f);
		GameObject signal = Scenes.Signal ();
		Host.TapObject (signal);
		lvl.hits = 1;
		// The pause object is moved away so the tap cannot land on it, and the signal is placed
		// right under (720, 390) at depth 25; the tap still fires no shot, and the one hit given
		// after the first, ignored tap stays unspent.
		Host.Named ("pause").transform.position = new Vector3 (-100, 0, 0);
		signal.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (720, 390, 25));
		Host.Tap (720, 390);
		Assert.Contains (signal, GameObject.FindGameObjectsWithTag ("enemy"));
		Assert.Equal (1, lvl.hits);
		Assert.Equal (0, PlayerPrefs.GetInt ("sgn_kill"));
	}

	[Fact]
	public void PauseButtonPausesAndResumes () {
		Start (1, 0, 0);
		Host.Tap (748, 420);
		Assert.False (Shown ("pause_on"));
		Assert.True (Shown ("pause_off"));
		Assert.Equal (0, AudioListener.volume);
		Host.Tap (748, 420);
		Assert.True (Shown ("pause_on"));
		Assert.False (Shown ("pause_off"));
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, lvl.hits);
	}

	[Fact]
	public void ArmorButtonTurnsTheShieldOffAndOnWhileItsTimeLasts () {
		Start (0, 1, 0);
		Host.Run (1);
		// With grade1 at 1 the shield time has run down to 8.95 after one second plus the first
		// frame.
		Assert.Equal (8.95f, lvl.spheretimer, 2);
		Host.TapObject (GameObject.FindGameObjectWithTag ("n0"));
		Assert.False (Shown ("shield"));
		Assert.True (Shown ("armor_off"));
		Host.TapObject (GameObject.FindGameObjectWithTag ("n0"));
		Assert.True (Shown ("shield"));
		Assert.True (Shown ("armor_on"));
		Host.Run (9);
		Assert.False (Shown ("shield"));
	}

	[Fact]
	public void CollisionsEndTheRunAndSaveIt () {
		Start (0, 0, 1);
		Host.Run (10);
		GameObject bee = GameObject.FindGameObjectWithTag ("Player");
		bee.SendMessage ("OnCollisionEnter", new Collision (), SendMessageOptions.DontRequireReceiver);
		Assert.True (lvl.beealive);
		bee.SendMessage ("OnCollisionEnter", new Collision (), SendMessageOptions.DontRequireReceiver);
		Assert.False (lvl.beealive);
		// The lose text appears between 3.9 and 4.1 seconds after the second collision.
		Host.Run (3.9f);
		Assert.Null (Host.Named ("lose(Clone)"));
		Host.Run (0.2f);
		Assert.Equal ("You lose\n " + lvl.points + " points !", ((TextMesh)Host.Named ("lose(Clone)").GetComponent ("TextMesh")).text);
		// One finished run saves one day and its points, and points over four in both miles and
		// miles_; armore stays 0.
		Assert.Equal (new int[] { 1, lvl.points, lvl.points / 4, lvl.points / 4, 0 }, Array.ConvertAll (new string[] { "days", "points", "miles", "miles_", "armore" }, PlayerPrefs.GetInt));
		Host.Tap (400, 240);
		Assert.Equal ("menu", Application.levelAsked);
	}

	[Fact]
	public void EscapeAsksForTheMenu () {
		Start (0, 0, 0);
		// Input.keyDown is set to Escape before the frame, which then asks for the menu.
		Input.keyDown = KeyCode.Escape;
		Host.Frame ();
		Assert.Equal ("menu", Application.levelAsked);
	}
}
