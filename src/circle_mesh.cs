/*
 * Builds a num-sided disc of radius size and half-thickness width at wake-up. Rim vertices come in
 * pairs, even indices at z = width and odd at z = -width, followed by the two face centres. Side
 * quads join neighbouring pairs and two fans close the faces. The mesh goes to this object's
 * MeshFilter and a convex MeshCollider.
 */
using UnityEngine;

public class circle_mesh : MonoBehaviour {

	void Awake () {
		Mesh my_mesh = new Mesh ();
		my_mesh.name = "Scripted_circle";
		// The step between rim vertices, divided in float so that num 7 gives equal sides of
		// about 51.43 degrees.
		float n = 360f / num;
		float angle = 0.0f;
		Debug.Log (n);
		Debug.Log (Mathf.Cos (angle));
		my_mesh.vertices = new Vector3[2 * num + 2];
		Vector3[] vertices = new Vector3[2 * num + 2];
		my_mesh.uv = new Vector2[2 * num + 2];
		Vector2[] uv = new Vector2[2 * num + 2];
		for (int i = 0; i < 2 *num; i+=2) {

			Vector3 posvert = new Vector3();
			// Angle 0 points along +y and grows toward +x, so num 4 gives (0, size), (size, 0),
			// (0, -size), (-size, 0).
			posvert.x = size * Mathf.Sin (Mathf.Deg2Rad * angle);
			posvert.y = size * Mathf.Cos (Mathf.Deg2Rad * angle);
			posvert.z = width;
			float corux = posvert.x / (2 * size);
			float coruy = posvert.y / (2 * size);
			vertices[i] = posvert;
			uv[i].x = 0.5f + corux;
			uv[i].y = 0.5f + coruy;
			// The UV maps -size..size to 0..1, then pushes each coordinate outward by dx or dy; a
			// coordinate of exactly 0.5 is pushed up.
			if(uv[i].x < 0.5) uv[i].x += -dx;
			else uv[i].x += dx;
			if(uv[i].y < 0.5) uv[i].y += -dy;
			else uv[i].y += dy;
			posvert.z *= -1;
			vertices[i+1] = posvert;
			uv[i + 1].x = 0.5f + corux;
			uv[i + 1].y = 0.5f + coruy;

			if(uv[i+1].x < 0.5) uv[i+1].x += -dx;
			else uv[i+1].x += dx;
			if(uv[i+1].y < 0.5) uv[i+1].y += -dy;
			else uv[i+1].y += dy;
			angle += n;
		}
		vertices [2 * num] = new Vector3 (0, 0, width);
		uv [2 * num] = new Vector2 (0.5f, 0.5f);
		vertices [2 * num + 1] = new Vector3 (0, 0, -width);
		uv [2 * num + 1] = new Vector2 (0.5f, 0.5f);
		my_mesh.vertices = vertices;
		my_mesh.uv = uv;

		my_mesh.triangles = new int[12 * num];
		int[] triangles = new int[12 * num];
		for (int i = 0; i < 2 * num; i += 2) {
			triangles[i * 3] = i + 1;
			triangles[i * 3 + 1] = i;
			triangles[i * 3 + 2] = (i + 2) % (2 * num);
			triangles[i * 3 + 3] = i + 1;
			triangles[i * 3 + 4] = (i + 2) % (2 * num);
			triangles[i * 3 + 5] = (i + 3) % (2 * num);
		}
		// The caps fill the second half of the array: fans (i+2, i, 2num) on the width face and
		// (i+1, i+3, 2num+1) on the other, wound oppositely.
		for (int i = 0; i < 2 * num; i += 2) {
			triangles[num * 3 * 2 + i * 3 + 1] = i;
			triangles[num * 3 * 2 + i * 3] = (i + 2) % (2 * num);
			triangles[num * 3 * 2 + i * 3 + 2] = 2 * num;
			triangles[num * 3 * 2 + i * 3 + 3] = i + 1;
			triangles[num * 3 * 2 + i * 3 + 4] = (i + 3) % (2 * num);
			triangles[num * 3 * 2 + i * 3 + 5] = 2 * num + 1;
		}
		my_mesh.triangles = triangles;


		my_mesh.RecalculateNormals ();
		gameObject.AddComponent ("MeshFilter");
		MeshFilter my_filter = (MeshFilter)GetComponent ("MeshFilter");
		my_filter.mesh = my_mesh;
		gameObject.AddComponent ("MeshCollider");
		MeshCollider my_collider = (MeshCollider)GetComponent ("MeshCollider");
		my_collider.convex = true;
	}

	public float size;
	public float width;
	public int num;
	public float dx;
	public float dy;

	void Start () {
	
	}

	void Update () {
	
	}
}
