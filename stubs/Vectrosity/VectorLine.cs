// Stand-in for the Vectrosity line library: a line keeps its points and settings, MakeSpline
// computes a smooth curve (natural cubic splines from MathNet.Numerics), and Draw, the
// renderer's part, logs the line.
using System.Collections.Generic;
using MathNet.Numerics.Interpolation;
using UnityEngine;

namespace Vectrosity {

	public enum EndCap {
		Front
	}

	public enum LineType {
		Continuous
	}

	public enum Joins {
		Weld
	}

	public class VectorLine {
		static Dictionary<string, EndCap> endCaps = new Dictionary<string, EndCap> ();
		public string name;
		public Vector2[] points2;
		public Material material;
		public float lineWidth;
		public bool useViewportCoords;
		public string endCap;
		public Color color = Color.white;

		public VectorLine (string name, Vector2[] points, Material material, float width) {
			this.name = name;
			points2 = points;
			this.material = material;
			lineWidth = width;
		}

		public VectorLine (string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins) : this (name, points, material, width) {
		}

		public static void SetEndCap (string name, EndCap capType, Material material, Texture2D texture) {
			endCaps[name] = capType;
		}

		public static VectorLine SetLine (Color color, float time, params Vector2[] points) {
			VectorLine line = new VectorLine ("Line", points, null, 1);
			line.color = color;
			return line;
		}

		/// <summary>
		/// Releases the line; this stand-in's lines hold no scene object.
		/// </summary>
		public static void Destroy (ref VectorLine line) {
			line = null;
		}

		public void SetColor (Color color) {
			this.color = color;
		}

		/// <summary>
		/// Fills the line's points with a curve through the given ones, the first and last on the ends.
		/// </summary>
		public void MakeSpline (Vector2[] splinePoints) {
			int n = splinePoints.Length;
			double[] t = new double[n], xs = new double[n], ys = new double[n];
			for (int i = 0; i < n; i++) {
				t[i] = i;
				xs[i] = splinePoints[i].x;
				ys[i] = splinePoints[i].y;
			}
			CubicSpline sx = CubicSpline.InterpolateNatural (t, xs), sy = CubicSpline.InterpolateNatural (t, ys);
			for (int k = 0; k < points2.Length; k++) {
				double at = (double)k * (n - 1) / (points2.Length - 1);
				points2[k] = new Vector2 ((float)sx.Interpolate (at), (float)sy.Interpolate (at));
			}
		}

		public void Draw () {
			string cap = endCap == null ? "none" : endCaps.ContainsKey (endCap) ? endCap + " (" + endCaps[endCap] + ")" : endCap + " (not set up)";
			Debug.Log ("VectorLine " + name + ": " + points2.Length + " points from " + points2[0] + " to " + points2[points2.Length - 1] + ", width " + lineWidth + ", colour " + color + ", end cap " + cap);
		}
	}
}
