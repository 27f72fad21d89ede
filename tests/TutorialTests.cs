/*
 * Drives the tutorial level frame by frame. It moves the player, taps objects and sets stage flags
 * directly to jump into a stage. The constructor clears prefs, builds the level and keeps the
 * lvlgenerator, the TestCntrl and the player's transform. PlayMessage steps frames until playF is
 * set, after which the current stage starts accepting input.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	lvlgenerator lvl;
	TestCntrl tut;
	Transform player;

	public TutorialTests () {
		PlayerPrefs.DeleteAll ();
		lvl = Scenes.BuildLevel ("tutorial");
		tut = (TestCntrl)GameObject.FindGameObjectWithTag ("tutorial").GetComponent ("TestCntrl");
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void PlayMessage () {
		while (!tut.playF) Host.Frame ();
	}

	[Fact]
	public void TutorialPassesAllSixStagesAndUnlocksTheTasks () {
		Scenes.Tutorial ();
		// Both handles are fetched again after Scenes.Tutorial rather than reused from the
		// constructor.
		tut = (TestCntrl)GameObject.FindGameObjectWithTag ("tutorial").GetComponent ("TestCntrl");
		lvl = (lvlgenerator)Object.FindObjectsOfType (typeof(lvlgenerator))[0];
		Assert.True (tut.sixthM && tut.playF);
		Assert.Equal ("Well done!", ((TextMesh)tut.GetComponent ("TextMesh")).text);
		Assert.Equal (1, PlayerPrefs.GetInt ("istut"));
		Assert.Equal (1, lvl.hits);
	}

	[Fact]
	public void StageWaitsForItsMessage () {
		Host.Frame ();
		player.position = new Vector3 (-7, 0, 0);
		Host.Frame ();
		player.position = new Vector3 (7, 0, 0);
		Host.Frame ();
		// Moves made before the message has played leave the first stage in place.
		Assert.True (tut.firstM);
		PlayMessage ();
		player.position = new Vector3 (-7, 0, 0);
		Host.Frame ();
		// After the message, reaching only one side is not enough; both -7 and 7 are needed.
		Assert.True (tut.firstM);
		player.position = new Vector3 (7, 0, 0);
		Host.Frame ();
		Assert.True (tut.secondM && !tut.playF);
	}

	[Fact]
	public void MiddleBoxCountsTwoSecondsInAll () {
		tut.firstM = false;
		tut.secondM = true;
		player.position = new Vector3 (0, 0, 0);
		PlayMessage ();
		// In the box for 1.5 s plus 0.4 s gives 1.9 s, which is still stage two; 0.2 s more passes
		// 2 s in total, so the time spent away at x 3 does not reset the count.
		Host.Run (1.5f);
		player.position = new Vector3 (3, 0, 0);
		Host.Run (1);
		player.position = new Vector3 (0, 0, 0);
		Host.Run (0.4f);
		Assert.True (tut.secondM);
		Host.Run (0.2f);
		Assert.True (tut.thirdM);
	}

	[Fact]
	public void FourthStageNeedsFiveHitsAndShotsAreRefunded () {
		Host.Run (3.5f);
		Host.TapObject (Scenes.Signal ());
		Assert.Equal (1, lvl.sgnHit);
		Assert.Equal (1, lvl.hits);
		tut.firstM = false;
		tut.fourthM = true;
		PlayMessage ();
		// Four hits held for a second keep stage four; the fifth hit advances it within one frame.
		lvl.sgnHit = 4;
		Host.Run (1);
		Assert.True (tut.fourthM);
		lvl.sgnHit = 5;
		Host.Frame ();
		Assert.True (tut.fifthM);
	}
}
