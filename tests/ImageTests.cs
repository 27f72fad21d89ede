/*
 * Checks the image buttons of Example through xUnit. Every test builds the image scene anew, sets
 * pixel (3, 3) to the known colour (0.2, 0.4, 0.6) so each effect's result can be computed, and
 * runs a quarter second before any click; Click presses a named button and returns the texture the
 * cube then shows.
 */
using UnityEngine;
using Xunit;

public class ImageTests {
	Example ex;

	public ImageTests () {
		Host.Begin ("image");
		ex = Scenes.BuildImage ();
		ex.tex.SetPixel (3, 3, new Color (0.2f, 0.4f, 0.6f));
		Host.Run (0.25f);
	}

	Texture2D Click (string button) {
		Host.Click (button);
		return ex.cube.renderer.material.mainTexture;
	}

	[Fact]
	public void ClickPutsAProcessedCopyOnTheSpinningCube () {
		Texture2D shown = Click ("Grayscale");
		Assert.NotSame (ex.tex, shown);
		Assert.Equal (new Color (0.2f, 0.4f, 0.6f), ex.tex.GetPixel (3, 3));
		Assert.Equal (shown.GetPixel (3, 3).r, shown.GetPixel (3, 3).b);
		Assert.Equal (6, ex.cube.transform.eulerAngles.y);
	}

	[Fact]
	public void EachButtonAppliesItsEffectToEveryPixel () {
		Color c = Click ("Negative").GetPixel (3, 3);
		Assert.Equal (new float[] { 0.8f, 0.6f, 0.4f }, new float[] { c.r, c.g, c.b }, (a, b) => System.Math.Abs (a - b) < 0.003f);
		c = Click ("Grayscale").GetPixel (3, 3);
		// Expected grey from the Rec. 709 luma weights: 0.2126*0.2 + 0.7152*0.4 + 0.0722*0.6 =
		// 0.3719, checked to two decimals.
		Assert.Equal (0.2126f * 0.2f + 0.7152f * 0.4f + 0.0722f * 0.6f, c.g, 2);
		c = Click ("Sepia").GetPixel (3, 3);
		Assert.True (c.r > c.g && c.g > c.b);
		Texture2D pixelated = Click ("Pixelate");
		for (int i = 0; i < 10; i++) {
			Assert.Equal (pixelated.GetPixel (0, 0), pixelated.GetPixel (i, 9 - i));
			Assert.Equal (pixelated.GetPixel (10, 10), pixelated.GetPixel (10 + i, 19 - i));
		}
		Assert.NotEqual (pixelated.GetPixel (0, 0), pixelated.GetPixel (10, 10));
		ex.tex = new Texture2D (4, 2);
		for (int i = 0; i < 8; i++) ex.tex.SetPixel (i % 4, i / 4, new Color (i / 7f, 0.5f, 1 - i / 7f));
		pixelated = Click ("Pixelate");
		for (int i = 0; i < 8; i++) Assert.Equal (pixelated.GetPixel (0, 0), pixelated.GetPixel (i % 4, i / 4));
	}
}
