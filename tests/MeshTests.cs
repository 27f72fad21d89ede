/*
 * Builds the "meshes" scene before each test, records the log of one frame, and then checks the
 * generated meshes by object name. The checks cover vertex counts, triangle index counts,
 * distances between points, winding order and collider settings. xUnit makes a new instance for
 * every test, so each test gets a freshly built scene.
 */
using System;
using UnityEngine;
using Xunit;

public class MeshTests {
	/// <summary>
	/// Holds what Log.Of returned for the single Host.Frame call; only the sprite test reads it.
	/// </summary>
	string log;

	public MeshTests () {
		Host.Begin ("meshes");
		Scenes.BuildMeshes ();
		log = Log.Of (Host.Frame);
	}

	/// <summary>
	/// Looks the filter up by its type name and casts it, so an object without a MeshFilter makes
	/// the test throw rather than fail an assertion.
	/// </summary>
	static Mesh MeshOf (GameObject go) {
		return ((MeshFilter)go.GetComponent ("MeshFilter")).mesh;
	}

	/// <summary>
	/// Euclidean distance, computed in double and narrowed to float: for example, (0,0,0) to
	/// (3,4,0) gives 5.
	/// </summary>
	static float Distance (Vector3 a, Vector3 b) {
		return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	[Fact]
	public void CubeHasEightCornersAndTwelveTriangles () {
		Mesh m = MeshOf (Host.Named ("cube"));
		Assert.Equal (8, m.vertices.Length);
		// Three indices per triangle, so 36 indices make twelve triangles.
		Assert.Equal (36, m.triangles.Length);
		Assert.Contains (new Vector3 (1, 1, -0.5f), m.vertices);
		Assert.NotNull (Host.Named ("cube").GetComponent ("MeshCollider"));
	}

	[Fact]
	public void CircleOfSevenSidesHasAnEvenRim () {
		Mesh m = MeshOf (Host.Named ("circle"));
		Vector3[] v = m.vertices;
		// Even indices 0 to 12 hold the seven rim points and odd indices 1 to 13 sit at z -0.2;
		// indices 14 and 15 are not checked. The 84 indices make 28 triangles.
		Assert.Equal (16, v.Length);
		Assert.Equal (84, m.triangles.Length);
		for (int i = 0; i < 7; i++) {
			// A chord between neighbours of a regular heptagon of radius 1 is 2·sin(π/7), about
			// 0.8678; the % 14 wraps rim point 12 back to 0.
			Assert.Equal (2 * Math.Sin (Math.PI / 7), Distance (v[2 * i], v[(2 * i + 2) % 14]), 4);
			Assert.Equal (-0.2f, v[2 * i + 1].z);
		}
		Assert.True (((MeshCollider)Host.Named ("circle").GetComponent ("MeshCollider")).convex);
	}

	[Fact]
	public void PrismHasAnEquilateralFace () {
		Vector3[] v = MeshOf (Host.Named ("prism")).vertices;
		Assert.Equal (6, v.Length);
		// Three sides of length 2 among the first three vertices make an equilateral face.
		Assert.Equal (2, Distance (v[0], v[1]), 4);
		Assert.Equal (2, Distance (v[1], v[2]), 4);
		Assert.Equal (2, Distance (v[2], v[0]), 4);
	}

	[Fact]
	public void Mesh2to3ExtrudesTheOutlineIntoFaceBackAndRing () {
		Transform t = Host.Named ("2to3").transform;
		Mesh face = MeshOf (t.Find ("face").gameObject), back = MeshOf (t.Find ("back").gameObject), ring = MeshOf (t.Find ("ring").gameObject);
		Assert.All (face.vertices, p => Assert.Equal (-1, p.z));
		Assert.All (back.vertices, p => Assert.Equal (1, p.z));
		// The back's first triangle is the face's first triangle in reverse order, so the two
		// windings are opposite.
		Assert.Equal (new int[] { face.triangles[2], face.triangles[1], face.triangles[0] }, back.triangles[..3]);
		Assert.Equal (8, ring.vertices.Length);
		// The ring's first quad is split into the triangles 2,0,1 and 3,2,1.
		Assert.Equal (new int[] { 2, 0, 1, 3, 2, 1 }, ring.triangles[..6]);
		Assert.Equal ("ring material", ((MeshRenderer)t.Find ("ring").GetComponent ("MeshRenderer")).material.name);
	}

	[Fact]
	public void Mesh2to4ColliderJoinsFaceBackAndRing () {
		GameObject go = Host.Named ("2to4");
		Mesh coll = MeshOf (go), face = MeshOf (go.transform.Find ("face").gameObject), back = MeshOf (go.transform.Find ("back").gameObject);
		Assert.Equal (8, coll.vertices.Length);
		// Six face indices, six back indices and 48 ring indices, 60 in all.
		Assert.Equal (6 + 6 + 48, coll.triangles.Length);
		// The collider interleaves its vertices: face vertex k sits at 2k and back vertex k at
		// 2k+1, so face index 3 becomes 6 and back index 3 becomes 7.
		Assert.Equal (face.triangles[0] * 2, coll.triangles[0]);
		Assert.Equal (back.triangles[0] * 2 + 1, coll.triangles[6]);
		Assert.Equal (face.vertices[face.triangles[0]], coll.vertices[coll.triangles[0]]);
		Assert.True (((MeshCollider)go.GetComponent ("MeshCollider")).convex);
	}

	[Fact]
	public void SpriteToMeshLogsEachPointOfTheCollider () {
		// Each collider point is logged with one decimal and a trailing newline.
		Assert.Contains ("(0.0, 1.0)\n(1.0, -1.0)\n(-1.0, -1.0)\n", log);
	}
}
