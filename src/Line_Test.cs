/*
 * Draws, once at startup, a 30-pixel-wide spline in viewport coordinates through nine points,
 * ending in an arrow cap that must be registered before the line names it.
 */
using Vectrosity;
using UnityEngine;

public class Line_Test : MonoBehaviour {
	
	public Material lineMaterial;
	public Texture2D frontTex;
	
	void Start () {

		VectorLine.SetEndCap ("arrow", EndCap.Front, lineMaterial, frontTex);

		// The fifty-point buffer holds the curve samples MakeSpline computes.
		VectorLine line = new VectorLine ("Arrow", new Vector2[50], lineMaterial, 30f, LineType.Continuous, Joins.Weld);
		line.useViewportCoords = true;

		Vector2[] points = {
			new Vector2 (0.1f, 0.1f),
			new Vector2 (0.4f, 0.1f),
			new Vector2 (0.7f, 0.1f),
			new Vector2 (0.7f, 0.4f),
			new Vector2 (0.4f, 0.4f),
			new Vector2 (0.1f, 0.4f),
			new Vector2 (0.1f, 0.7f),
			new Vector2 (0.4f, 0.7f),
			new Vector2 (0.7f, 0.7f)
		};

		line.MakeSpline (points);
		line.endCap = "arrow";
		line.Draw ();

	}
}
