// Stand-in for the image library that Example calls: each effect hands the texture's pixels (8 bits
// a channel, as Unity's RGBA32) to ImageSharp and returns a new texture; the given one stays as it was.
// ImageSharp takes no block larger than the image, so the edge pixels are repeated up to a block's size
// and the texture's own part is read back: a block cut off at the edge still takes one colour.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using UnityEngine;

public class ImageProcess {

	static Texture2D Process (Texture2D tex, Action<IImageProcessingContext> effect, int size = 1) {
		Image<Rgba32> image = new Image<Rgba32> (Math.Max (tex.width, size), Math.Max (tex.height, size));
		for (int y = 0; y < image.Height; y++) {
			for (int x = 0; x < image.Width; x++) {
				UnityEngine.Color c = tex.GetPixel (Math.Min (x, tex.width - 1), Math.Min (y, tex.height - 1));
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
		return Process (tex, c => c.Pixelate (size), size);
	}

	public static Texture2D SetSepia (Texture2D tex) {
		return Process (tex, c => c.Sepia ());
	}
}
