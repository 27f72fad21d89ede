// Stand-in for the image library that Example calls: each effect hands the texture's pixels (8 bits
// a channel, as Unity's RGBA32) to ImageSharp and returns a new texture; the given one stays as it was.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using UnityEngine;

public class ImageProcess {

	static Texture2D Process (Texture2D tex, Action<IImageProcessingContext> effect) {
		Image<Rgba32> image = new Image<Rgba32> (tex.width, tex.height);
		for (int y = 0; y < tex.height; y++) {
			for (int x = 0; x < tex.width; x++) {
				UnityEngine.Color c = tex.GetPixel (x, y);
				image[x, y] = new Rgba32 (c.r, c.g, c.b, c.a);
			}
		}
		image.Mutate (effect);
		Texture2D result = new Texture2D (tex.width, tex.height);
		for (int y = 0; y < tex.height; y++) {
			for (int x = 0; x < tex.width; x++) {
				Rgba32 p = image[x, y];
				result.SetPixel (x, y, new UnityEngine.Color (p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
			}
		}
		result.Apply ();
		return result;
	}

	public static Texture2D SetGrayscale (Texture2D tex) {
		return Process (tex, c => c.Grayscale ());
	}

	public static Texture2D SetNegative (Texture2D tex) {
		return Process (tex, c => c.Invert ());
	}

	public static Texture2D SetPixelate (Texture2D tex, int size) {
		return Process (tex, c => c.Pixelate (size));
	}

	public static Texture2D SetSepia (Texture2D tex) {
		return Process (tex, c => c.Sepia ());
	}
}
