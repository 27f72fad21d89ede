/*
 * Checks the scripts of the behaviours scene through xUnit: the constructor, which xUnit runs anew
 * for every test, begins the scene, builds it with Scenes.BuildBehaviours and runs one frame,
 * keeping that frame's log. Each test then advances time or calls a script directly and compares
 * text, positions or logged lines with expected values, and the last test checks fixed enum values
 * and a delegate call of the plugin types.
 */
using UnityEngine;
using Xunit;

public class BehaviourTests {
	string log;

	public BehaviourTests () {
		Host.Begin ("behaviours");
		Scenes.BuildBehaviours ();
		// Holds the output of that one frame only; Line_Test's arrow lines, which
		// LineTestDrawsAnArrowAlongTheSpline looks for, are logged in it.
		log = Log.Of (Host.Frame);
	}

	[Fact]
	public void TextBehavTypesACharacterEverySpeedFramesAndMakeClearStartsOver () {
		TextMesh t = (TextMesh)Host.Named ("text").GetComponent ("TextMesh");
		Host.Run (0.45f);
		Assert.Equal ("Hel", t.text);
		((TextBehav)Host.Named ("text").GetComponent ("TextBehav")).MakeClear ();
		Host.Frame ();
		Assert.Equal ("", t.text);
		Host.Run (0.15f);
		Assert.Equal ("H", t.text);
	}

	[Fact]
	public void CorrectorStartsFiveLowAndRisesBack () {
		Transform t = Host.Named ("corrector").transform;
		Assert.Equal (-4.9f, t.position.y, 3);
		Host.Run (2.5f);
		Assert.InRange (t.position.y, -0.01f, 0.11f);
		Host.Run (1);
		Assert.InRange (t.position.y, -0.01f, 0.11f);
	}

	[Fact]
	public void TaskMoveGoesUpThenDown () {
		Transform t = Host.Named ("taskmove").transform;
		Host.Run (1);
		Assert.InRange (t.position.y, 0.99f, 1.11f);
		float top = t.position.y;
		((TaskMove)Host.Named ("taskmove").GetComponent ("TaskMove")).dstYD = 0.5f;
		Host.Run (1);
		Assert.InRange (top - t.position.y, 0.49f, 0.61f);
	}

	[Fact]
	public void GoColLogsACollision () {
		Assert.Equal ("privet\n", Log.Of (() => Host.Named ("gocol").SendMessage ("OnCollisionEnter", new Collision (), SendMessageOptions.DontRequireReceiver)));
	}

	[Fact]
	public void LineTestDrawsAnArrowAlongTheSpline () {
		Assert.Contains ("VectorLine Arrow: 50 points from (0.1, 0.1) to (0.7, 0.7), width 30", log);
		Assert.Contains ("end cap arrow (Front)", log);
	}

	[Fact]
	public void PluginTypesKeepTheirStatedValues () {
		Assert.Equal (-1, (int)AdroidActivityResultCodes.RESULT_OK);
		Assert.Equal (11, (int)AndroidMonth.DECEMBER);
		Assert.Equal (14, (int)GP_AppStateStatusCodes.STATUS_INTERRUPTED);
		// FRIENDS and GLOBAL are both expected to be 0, so their sum is checked.
		Assert.Equal (0, (int)GCCollectionType.FRIENDS + (int)GPCollectionType.GLOBAL);
		CEvent given = new CEvent (), received = null;
		DataEventHandlerFunction handler = e => received = e;
		handler (given);
		Assert.Same (given, received);
	}
}
