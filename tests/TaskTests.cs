/*
 * Checks the task board, which reads its state from PlayerPrefs when the "tasks" scene is built.
 * The constructor clears every pref and sets istut to 1, so each test starts past the tutorial
 * gate. Anything a test writes before Open is what the scene sees, and Open runs one frame so the
 * board has already been evaluated when assertions run. Task(i) finds the object tagged "n" + i,
 * and Text reads the TextMesh on its first child.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskTests {
	/// <summary>
	/// The first test sets every counter to 1000 so all three tasks are met, then expects them all
	/// reset to 0.
	/// </summary>
	static string[] counters = { "sgn_kill", "bee_kill", "sgn_kill0", "sgn_kill1", "sgn_kill2", "miles_", "armore" };

	public TaskTests () {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("istut", 1);
	}

	static void Open () {
		Host.Begin ("tasks");
		Scenes.BuildTasks ();
		Host.Frame ();
	}

	static Transform Task (int i) {
		return GameObject.FindGameObjectWithTag ("n" + i).transform;
	}

	static string Text (int i) {
		return ((TextMesh)Task (i).GetChild (0).GetComponent ("TextMesh")).text;
	}

	[Fact]
	public void TasksDoneByTheCountersPayTheRewardAndDrawTheNextRound () {
		Open ();
		Assert.Equal (5, GameObject.FindGameObjectWithTag ("shop").transform.position.y, 3);
		Assert.True (Task (0).Find ("no").renderer.enabled);
		// The "%lvl" placeholder must have been replaced in the shown text.
		Assert.DoesNotContain ("%lvl", Text (1));
		foreach (string c in counters) PlayerPrefs.SetInt (c, 1000);
		// Opening again makes the board re-evaluate the counters that were just raised.
		Open ();
		Assert.True (Task (2).Find ("yes").renderer.enabled);
		Assert.Equal (3, PlayerPrefs.GetInt ("istut"));
		// After 3.4 s one round is counted; by 3.6 s a second round is counted and 500 points have
		// been paid.
		Host.Run (3.4f);
		Assert.Equal (1, PlayerPrefs.GetInt ("tasks"));
		Host.Run (0.2f);
		Assert.Equal (2, PlayerPrefs.GetInt ("tasks"));
		Assert.Equal (500, PlayerPrefs.GetInt ("points"));
		Assert.True (Task (2).Find ("no").renderer.enabled);
		Assert.All (counters, c => Assert.Equal (0, PlayerPrefs.GetInt (c)));
	}

	[Fact]
	public void EachDrawTakesThreeDifferentLevels () {
		// Indices 0 to 17 cover every drawn level; after 100 draws only levels 1 and 17 are
		// asserted to have appeared.
		bool[] drawn = new bool[18];
		for (int i = 0; i < 100; i++) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("istut", 1);
			Open ();
			int[] levels = { PlayerPrefs.GetInt ("num0"), PlayerPrefs.GetInt ("num1"), PlayerPrefs.GetInt ("num2") };
			// Three distinct values prove that no level was drawn twice in one draw.
			Assert.Equal (3, levels.Distinct ().Count ());
			foreach (int l in levels) drawn[l] = true;
		}
		Assert.True (drawn[1] && drawn[17]);
	}

	[Fact]
	public void TargetsFollowTheRoundAndEveryTargetMustBeReached () {
		// Round 3 with fixed levels: 6 signals and 2 bees meet the first two targets, while 299
		// miles is one short of 300, so task2 stays 0.
		PlayerPrefs.SetInt ("tasks", 3);
		PlayerPrefs.SetInt ("IC", 0);
		int[] levels = { 1, 9, 14 };
		for (int i = 0; i < 3; i++) PlayerPrefs.SetInt ("num" + i, levels[i]);
		PlayerPrefs.SetInt ("sgn_kill", 6);
		PlayerPrefs.SetInt ("bee_kill", 2);
		PlayerPrefs.SetInt ("miles_", 299);
		Open ();
		Assert.Equal (new string[] { "Shoot 6\nsignals", "Shoot 2\nbees", "Shoot 3 signals\nand fly 300 miles" }, new string[] { Text (0), Text (1), Text (2) });
		Assert.Equal (new int[] { 1, 1, 0 }, new int[] { PlayerPrefs.GetInt ("task0"), PlayerPrefs.GetInt ("task1"), PlayerPrefs.GetInt ("task2") });
		Assert.Equal (2, PlayerPrefs.GetInt ("istut"));
	}

	[Fact]
	public void NothingShowsBeforeTheTutorialIsPassed () {
		// With istut 0 the scene shows no shop and writes no tasks key.
		PlayerPrefs.SetInt ("istut", 0);
		Open ();
		Assert.Null (GameObject.FindGameObjectWithTag ("shop"));
		Assert.False (PlayerPrefs.HasKey ("tasks"));
	}
}
