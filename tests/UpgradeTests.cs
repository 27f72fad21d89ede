/*
 * Drives the "upgrade" scene through PlayerPrefs points, simulated time and button clicks. Open
 * clears prefs, seeds the point balance, builds the scene and runs one frame. Host.Click with an
 * empty label takes a button by index, and GUI.drawn lists what was drawn in the last frame.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests {

	void Open (int points) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("points", points);
		Host.Begin ("upgrade");
		Scenes.BuildUpgrade ();
		Host.Frame ();
	}

	[Fact]
	public void PurchaseSpendsPointsRaisesTheGradeAndPlaysTheAnimation () {
		// Buying the first upgrade costs 500, so 1900 becomes 1400, and the next price then shows
		// as 1000.
		Open (1900);
		Host.Run (2);
		Host.Click ("", 1);
		Assert.Equal (1400, PlayerPrefs.GetInt ("points"));
		Assert.Equal (1, PlayerPrefs.GetInt ("grade0"));
		Host.Frame ();
		Assert.Contains (GUI.drawn, d => d.text == "1000 points");
		Assert.Contains (GUI.drawn, d => d.text == "1 level");
		// The "pal" object exists 1.5 s after the purchase and is gone by 2.1 s.
		Host.Run (1.5f);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("pal"));
		Host.Run (0.6f);
		Assert.Null (GameObject.FindGameObjectWithTag ("pal"));
		Host.Click ("", 2);
		Host.Run (1.5f);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("shield"));
	}

	[Fact]
	public void FrameBlinksUntilItGoes () {
		Open (2500);
		Host.Run (2);
		Host.Click ("", 3);
		Assert.Equal (1, PlayerPrefs.GetInt ("grade2"));
		Renderer frame = GameObject.FindGameObjectWithTag ("ramka").renderer;
		// Two samples 0.25 s apart must see the frame renderer in opposite states.
		Host.Run (0.25f);
		bool shown = frame.enabled;
		Host.Run (0.25f);
		Assert.NotEqual (shown, frame.enabled);
		Host.Run (1.6f);
		Assert.Null (GameObject.FindGameObjectWithTag ("ramka"));
	}

	[Fact]
	public void NotEnoughPointsAsksForTheShop () {
		// 899 points fall short of the second button's price, so nothing is spent and "shop" is
		// requested instead.
		Open (899);
		Host.Run (2);
		Host.Click ("", 2);
		Assert.Equal ("shop", Application.levelAsked);
		Assert.Equal (899, PlayerPrefs.GetInt ("points"));
	}

	[Fact]
	public void BackAsksForTheMenu () {
		Open (0);
		Host.Click ("Back");
		Assert.Equal ("menu", Application.levelAsked);
	}

	[Fact]
	public void PricesShowOnceTheButtonsHaveSlidOut () {
		Open (0);
		Assert.DoesNotContain (GUI.drawn, d => d.text == "500 points");
		// Prices appear only between 1.3 s and 1.4 s after opening, once the buttons have finished
		// sliding.
		Host.Run (1.3f);
		Assert.DoesNotContain (GUI.drawn, d => d.text == "500 points");
		Host.Run (0.1f);
		Assert.Contains (GUI.drawn, d => d.text == "500 points");
		Assert.Contains (GUI.drawn, d => d.text == "2500 points");
	}
}
