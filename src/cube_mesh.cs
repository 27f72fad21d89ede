/*
 * Builds a box at wake-up from 8 shared vertices and 12 triangles, with half-extent size in x and
 * y and width in z. It gives the mesh to this object's MeshFilter and a MeshCollider.
 */
using UnityEngine;

public class cube_mesh : MonoBehaviour {

	void Awake () {
		Mesh my_mesh = new Mesh ();
		my_mesh.name = "Scripted_cube";
		// Indices 0-3 are the z = width face and 4-7 the z = -width face, each ordered
		// bottom-left, bottom-right, top-left, top-right.
		my_mesh.vertices = new Vector3[] {
			new Vector3(-size, -size, width), new Vector3(size, -size, width),
			new Vector3(-size, size, width), new Vector3(size, size, width),
			new Vector3(-size, -size, -width), new Vector3(size, -size, -width),
			new Vector3(-size, size, -width), new Vector3(size, size, -width)
		};
		my_mesh.uv = new Vector2[] {
			new Vector2(0, 0), new Vector2(1, 0),
			new Vector2(0, 1), new Vector2(1, 1), 
			new Vector2(1, 0), new Vector2(0, 0), 
			new Vector2(1, 1), new Vector2(0, 1)
		};
		my_mesh.triangles = new int[] {
			0, 1, 2,
			2, 1, 3,
			4, 6, 5,
			6, 7, 5,
			0, 2, 4,
			4, 2, 6,
			2, 7, 6,
			2, 3, 7,
			3, 1, 5,
			7, 3, 5,
			1, 0, 4,
			1, 4, 5
		};
		my_mesh.RecalculateNormals ();
		gameObject.AddComponent ("MeshFilter");
		MeshFilter my_filter = (MeshFilter)GetComponent ("MeshFilter");
		my_filter.mesh = my_mesh;
		gameObject.AddComponent ("MeshCollider");
	}

	public float size;
	public float width;

	void Start () {
	
	}

	void Update () {

	}
}
