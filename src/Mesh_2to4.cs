/*
 * Turns a flat template mesh into a solid slab at wake-up. It makes a front face at z = -width, a
 * back face at z = +width with reversed triangles, and a ring of side quads joining them. Vertices
 * are first reordered by angle around the origin so the ring can join each vertex to the next. The
 * three parts become child objects with their own materials, and a merged copy becomes this
 * object's MeshFilter mesh and convex MeshCollider.
 */
using UnityEngine;

public class Mesh_2to4 : MonoBehaviour {

	/// <summary>
	/// Vertices and triangles are copied from it in Awake; x and y give the outline and z is
	/// replaced.
	/// </summary>
	public Mesh trafaret;
	public Material face_mat;
	public Material back_mat;
	public Material ring_mat;
	private Mesh one_m;
	private Mesh two_m;
	private Mesh kolc_m;
	private Mesh coll_m;
	/// <summary>
	/// size scales the template's x and y; width is the half-thickness.
	/// </summary>
	public float size = 1.0f;
	public float width = 1.0f;
	/// <summary>
	/// Bubble-sorts verts1_ by Atan2(x, y), the angle from +y toward +x, with iter tracking each
	/// slot's old index. iter2 inverts that map and rewrites triangles1_ so each triangle keeps its
	/// corners.
	/// </summary>
	void PointsSort () {
		float[] angle = new float[verts1_.Length];
		int[] iter = new int[verts1_.Length];
		int[] iter2 = new int[verts1_.Length];

		for(int i = 0; i < angle.Length; ++i) {
			angle[i] = Mathf.Atan2(verts1_[i].x, verts1_[i].y) * Mathf.Rad2Deg;
			iter[i] = i;
		}
		bool proceed = true;
		while(proceed) {
			proceed = false;
			for(int i = 0; i < angle.Length - 1; ++i) {
				if(angle[i + 1] < angle[i]) {
					float _temp = angle[i];
					angle[i] = angle[i + 1];
					angle[i + 1] = _temp;
					int _tempCount = iter[i];
					iter[i] = iter[i + 1];
					iter[i + 1] = _tempCount;
					proceed = true;
				}
			}
		}

		for(int i = 0; i < verts1_.Length; ++i) {
			// Example: iter {2, 0, 1} gives iter2 {1, 2, 0}, since old vertex 2 now sits first.
			iter2[iter[i]] = i;
		}

		Vector3[] _tempVertices = new Vector3[verts1_.Length];
		for(int i = 0; i < verts1_.Length; ++i) {
			_tempVertices[i] = verts1_[iter[i]];
		}
		verts1_ = _tempVertices;

		int[] _tempTriangles = new int[triangles1_.Length];
		for(int i = 0; i < triangles1_.Length; ++i) {
			_tempTriangles[i] = iter2[triangles1_[i]];
		}
		triangles1_ = _tempTriangles;
	}

	private int[] triangles1_;
	private Vector3[] verts1_;

	void Awake () {
		one_m = new Mesh ();
		one_m.name = "face";
		two_m = new Mesh ();
		two_m.name = "back";
		kolc_m = new Mesh ();
		kolc_m.name = "ring";
		coll_m = new Mesh ();
		coll_m.name = "collider mesh";


		triangles1_ = trafaret.triangles;
		verts1_ = trafaret.vertices;
		Vector2[] uv = new Vector2[verts1_.Length];
		Vector2[] uv2 = new Vector2[verts1_.Length];
		Vector2[] uv3 = new Vector2[2 * verts1_.Length];

		PointsSort();

		for (int i = 0; i < verts1_.Length; ++i) {
			verts1_[i].z = -width;
			verts1_[i].x *= size;
			verts1_[i].y *= size;
		}
		// These are half-extents for the UVs, which map -max to 0 and +max to 1; max_x 2 and x 1
		// give u 0.75.
		float max_x = 0;
		float max_y = 0;
		for (int i = 0; i < verts1_.Length; ++i) {
			if (Mathf.Abs (verts1_[i].x) > max_x) {
				max_x = Mathf.Abs (verts1_[i].x);
			}
			if (Mathf.Abs (verts1_[i].y) > max_y) {
				max_y = Mathf.Abs (verts1_[i].y);
			}
		}
		for (int i = 0; i < verts1_.Length; ++i) {
			uv[i].x = 0.5f + verts1_[i].x / (2 * max_x);
			uv[i].y = 0.5f + verts1_[i].y / (2 * max_y);
			uv2[i] = uv[i];
			uv3[2 * i] = uv[i];
			uv3[2 * i + 1] = uv2[i];
		}
		int count = verts1_.Length;



		Vector3[] verts2 = new Vector3[count];
		for (int i = 0; i < count; ++i) {
			verts2 [i] = verts1_[i];
			verts2[i].z = width;
		}
		// Swapping each triangle's first and last index flips its winding, so the back face points
		// away from the front one.
		int[] triangles2 = new int[triangles1_.Length];
		Debug.Log (triangles1_.Length);
		for (int i = 0; i < (triangles2.Length)/3; ++i) {
			triangles2[i * 3] = triangles1_[i * 3 + 2];
			triangles2[i * 3 + 1] = triangles1_[i * 3 + 1];
			triangles2[i * 3 + 2] = triangles1_[i * 3];
		}


		// Front vertex k goes to slot 2k and its back copy to 2k + 1, the layout that uv3, the
		// ring and the collider all index by.
		Vector3[] vertsfull = new Vector3[2 * count];
		for (int i = 0; i < count; ++i) {
			vertsfull [2 * i] = verts1_[i];
			vertsfull [2 * i + 1] = verts2[i];
		}




		// Each part gets its own child object so each can carry one of the three materials.
		GameObject face = new GameObject();
		GameObject backgr = new GameObject();
		GameObject ring = new GameObject();

		face.name = "face";
		backgr.name = "back";
		ring.name = "ring";

		int[] ringtriangles = new int[(6 * vertsfull.Length)];
		// Each step adds two triangles forming the quad between rim vertex i/2 and the next. The
		// modulo wraps the last back to the first, so count 4 and i 6 give (0, 6, 7) and (1, 0,
		// 7).
		for (int i = 0; i < 2 * count; i+=2) {
			ringtriangles[i * 3 + 2] = i + 1;
			ringtriangles[i * 3 + 1] = i;
			ringtriangles[i * 3] = (i + 2) % (2 * count);
			ringtriangles[i * 3 + 5] = i + 1;
			ringtriangles[i * 3 + 4] = (i + 2) % (2 * count);
			ringtriangles[i * 3 + 3] = (i + 3) % (2 * count);
		}




		one_m.vertices = verts1_;
		one_m.triangles = triangles1_;
		one_m.uv = uv;

		two_m.vertices = verts2;
		two_m.triangles = triangles2;
		two_m.uv = uv2;

		kolc_m.vertices = vertsfull;
		kolc_m.triangles = ringtriangles;
		kolc_m.uv = uv3;

		one_m.RecalculateNormals ();
		two_m.RecalculateNormals ();
		kolc_m.RecalculateNormals ();

		face.AddComponent ("MeshFilter");
		MeshFilter face_mf = (MeshFilter)face.GetComponent ("MeshFilter");
		face_mf.mesh = one_m;
		face.transform.parent = gameObject.transform;

		face.AddComponent ("MeshRenderer");
		MeshRenderer face_mr = (MeshRenderer)face.GetComponent ("MeshRenderer");
		face_mr.material = face_mat;


		backgr.AddComponent ("MeshFilter");
		MeshFilter backgr_mf = (MeshFilter)backgr.GetComponent ("MeshFilter");
		backgr_mf.mesh = two_m;
		backgr.transform.parent = gameObject.transform;

		backgr.AddComponent ("MeshRenderer");
		MeshRenderer backgr_mr = (MeshRenderer)backgr.GetComponent ("MeshRenderer");
		backgr_mr.material = back_mat;

		ring.AddComponent ("MeshFilter");
		MeshFilter ring_mf = (MeshFilter)ring.GetComponent ("MeshFilter");
		ring_mf.mesh = kolc_m;
		ring.transform.parent = gameObject.transform;


		ring.AddComponent ("MeshRenderer");
		MeshRenderer ring_mr = (MeshRenderer)ring.GetComponent ("MeshRenderer");
		ring_mr.material = ring_mat;

		Vector3[] collider_vertices = new Vector3[vertsfull.Length];
		Vector2[] collider_uvs = new Vector2[vertsfull.Length];
		int[] collider_triangles = new int[triangles1_.Length + triangles2.Length + ringtriangles.Length];


		for (int i = 0; i < vertsfull.Length; ++i) {
			collider_vertices [i] = vertsfull [i];
			collider_uvs [i] = uv3 [i];
		}
		// Front and back triangles index the separate face arrays, so they are remapped into the
		// interleaved layout: front k becomes 2k, back k becomes 2k + 1.
		for (int i = 0; i < triangles1_.Length; ++i) {
			collider_triangles [i] = triangles1_ [i] * 2;
		}

		for (int i = 0; i < triangles2.Length; ++i) {
			collider_triangles [i + triangles1_.Length] = triangles2 [i] * 2 + 1;
		}

		for (int i = 0; i < ringtriangles.Length; ++i) {
			collider_triangles [i + triangles1_.Length + triangles2.Length] = ringtriangles [i];
		}
		coll_m.vertices = collider_vertices;
		coll_m.triangles = collider_triangles;
		coll_m.uv = collider_uvs;
		coll_m.RecalculateNormals ();
		gameObject.AddComponent ("MeshFilter");
		MeshFilter my_filter = (MeshFilter)GetComponent ("MeshFilter");
		my_filter.mesh = coll_m;
		gameObject.AddComponent ("MeshCollider");
		MeshCollider my_collider = (MeshCollider)GetComponent ("MeshCollider");
		my_collider.convex = true;
	}
	void Start () {
	}

	void Update () {
	
	}
}
