/*
 * Builds a prism at wake-up from an equilateral triangle of side 2·size placed at z = width and z
 * = -width. Six vertices form two caps and three sides, and the mesh goes to this object's
 * MeshFilter and a MeshCollider.
 */
using UnityEngine;

public class mesh_try : MonoBehaviour {

	public float size;
	public float width;
	/// <summary>
	/// The height 2·size·koef equals size·√3, the height of an equilateral triangle with side
	/// 2·size.
	/// </summary>
	private float koef = Mathf.Sqrt (3) / 2;

	void Awake () {
		Mesh my_mesh = new Mesh ();
		my_mesh.name = "Scripted_triangle";
		my_mesh.vertices = new Vector3[] {
			new Vector3(-size, -size * koef, width), new Vector3(size, -size * koef, width), new Vector3(0, size * koef, width), 
			new Vector3(-size, -size * koef, -width), new Vector3(size, -size * koef, -width), new Vector3(0, size * koef, -width)
		};
		my_mesh.uv = new Vector2[] {
			new Vector2(0, 0), new Vector2(1, 0), new Vector2(0.5f, 1),
			new Vector2(0, 0), new Vector2(1, 0), new Vector2(0.5f, 1)
		};
		my_mesh.triangles = new int[] {
			0, 1, 2,
			5, 4, 3,
			3, 4, 0,
			1, 0, 4,
			0, 2, 3,
			5, 3, 2,
			2, 1, 4,
			4, 5, 2
		};
		my_mesh.RecalculateNormals ();
		gameObject.AddComponent ("MeshFilter");
		MeshFilter my_filter = (MeshFilter)GetComponent ("MeshFilter");
		my_filter.mesh = my_mesh;
		gameObject.AddComponent ("MeshCollider");
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
