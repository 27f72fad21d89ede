/*
 * Builds a closed solid from a flat template mesh, once in Awake. The template's vertices are
 * reordered by angle around the origin, scaled, and copied into a front cap at z = -width and a
 * back cap at z = +width with reversed winding. A third mesh joins the two caps with a strip of
 * quads, linking each vertex to the next one in the sorted order. Each mesh goes on its own child
 * object with a filter, renderer, material and collider.
 */
using UnityEngine;

public class Mesh_2to3 : MonoBehaviour {

	public Mesh trafaret;
	public float size =1.0f;
	public float width = 1.0f;
	public Material face_mat;
	public Material back_mat;
	public Material ring_mat;

	Mesh one_m;
	Mesh two_m;
	Mesh kolc_m;

	int[] triangles1_;
	Vector3[] verts1_;

	/// <summary>
	/// Bubble-sorts the vertices by angle, moving order along with the angles, then rewrites
	/// verts1_ in sorted order and remaps triangles1_ through the inverse permutation.
	/// </summary>
	void PointsSort()
	{
		float[] angls= new float[verts1_.Length];	
		int[] order= new int[verts1_.Length];
		int[] inverse= new int[verts1_.Length];

		for( int i=0; i<angls.Length; i++)
		{
			// With x passed first, the angle is measured from the +y axis toward +x, in degrees
			// from -180 to 180; only strictly smaller angles swap, so equal angles keep their
			// template order.
			angls[i]= Mathf.Atan2( verts1_[i].x, verts1_[i].y)*Mathf.Rad2Deg;
			order[i]= i;
		}

		bool swapped=true;
	
		while(swapped)
		{
		swapped=false;
		for( int i=0; i<angls.Length-1; i++)
		{
			if( angls[i+1] < angls[i])
			{
				float te1= angls[i];
				angls[i]= angls[i+1];
				angls[i+1]=te1;
				int te2=order[i];
				order[i]= order[i+1];
				order[i+1]=te2;
				swapped= true;
			}
		}
		}

		for( int i=0; i< verts1_.Length; i++)
		{
			// inverse undoes order: it maps an old vertex index to its sorted position, so
			// the face triangles still point to the same points.
			inverse[order[i]]=i;
		}

		Vector3[] sorted= new Vector3[verts1_.Length];
		for(int i=0; i< verts1_.Length; i++)
		{
			sorted[i]= verts1_[order[i]];
		}
		verts1_=sorted;
		for(int i=0; i< triangles1_.Length; i++)
		{
			triangles1_[i]=inverse[triangles1_[i]];
		}
	}

	// Use this for initialization
	void Awake () {
		one_m= new Mesh();
		one_m.name= "face";
		two_m= new Mesh();
		two_m.name= "back";
		kolc_m= new Mesh();
		kolc_m.name= "ring";
		
		triangles1_= trafaret.triangles;
		verts1_= trafaret.vertices;
		Vector2[] uv1= new Vector2[verts1_.Length];
		Vector2[] uv2= new Vector2[verts1_.Length];
		// The ring has two vertices per template vertex, one on each cap, so its UV array is twice
		// as long.
		Vector2[] uv3= new Vector2[2*verts1_.Length];

		// The ring strip links each vertex to its array neighbour, so the sort must run before any
		// mesh is built.
		PointsSort();

		for(int i=0; i< verts1_.Length; i++)
		{
			verts1_[i].z= -width;
			verts1_[i].x*=size;
			verts1_[i].y*=size;
		}

		float max_x=0.0f; 
		float max_y=0.0f;

		for(int i=0; i< verts1_.Length; i++)
		{
			if( Mathf.Abs(verts1_[i].x)>max_x) max_x=Mathf.Abs(verts1_[i].x); 
			if( Mathf.Abs(verts1_[i].y)>max_y) max_y=Mathf.Abs(verts1_[i].y); 
		}

		for(int i=0; i< verts1_.Length; i++)
		{
			// Maps -max..max onto 0..1; for example, with max_x = 2, x = -1 gives 0.25.
			uv1[i].x= 0.5f+ verts1_[i].x/(2.0f*max_x);
			uv1[i].y= 0.5f+ verts1_[i].y/(2.0f*max_y);
			uv2[i]= uv1[i];
			uv3[2*i]= uv1[i];
			uv3[2*i+1]= uv2[i];
		}


		int N= verts1_.Length;
		Vector3[] verts2= new Vector3[N]; 
		for(int i=0; i<N; i++)
		{
			verts2[i]= verts1_[i];
			verts2[i].z= width;
		}
		int [] triangles2= new int[ triangles1_.Length];
		Debug.Log( triangles1_.Length );
		// Each triangle (a, b, c) becomes (c, b, a), flipping the winding so the back cap faces
		// the other way.
		for(int i=0; i<triangles2.Length/3; i++)
		{
			triangles2[i*3]=triangles1_[i*3+2];
			triangles2[i*3+1]=triangles1_[i*3+1];
			triangles2[i*3+2]=triangles1_[i*3];
		}

		// Interleaved: even indices are front vertices and odd indices are back vertices of the
		// same point.
		Vector3[] verts3= new Vector3[2*N];
		for(int i=0; i<N; i++)
		{
			verts3[2*i]=verts1_[i];
			verts3[2*i+1]=verts2[i];
		}
		GameObject one= new GameObject();
		GameObject two= new GameObject();
		GameObject three= new GameObject();
		one.name="face";
		two.name="back";
		three.name="ring";
		int[] triangles3= new int[6*verts3.Length];

		// For point k (j = 2k), the two triangles span front j, back j+1 and the next pair; the
		// modulo wraps the last pair to the first. For example, with N = 4 and j = 6, this gives
		// (0,6,7) and (1,0,7).
		for(int i=verts1_.Length, j=0; j<2*i; j+=2)
		{
			triangles3[j*3+2]= j+1;
			triangles3[j*3+1]= j;
			triangles3[j*3]=(j+2)%(2*i);
			triangles3[j*3+5]=j+1;
			triangles3[j*3+4]=(j+2)%(2*i);
			triangles3[j*3+3]=(j+3)%(2*i);
		}


		one_m.vertices= verts1_;
		one_m.triangles= triangles1_;
		one_m.uv= uv1;
		two_m.vertices= verts2;
		two_m.triangles= triangles2;
		two_m.uv= uv2;
		kolc_m.vertices= verts3;
		kolc_m.triangles= triangles3;
		kolc_m.uv= uv3;

		// Normals are recomputed after vertices and triangles are set, since the caps were built
		// without any.
		one_m.RecalculateNormals();
		two_m.RecalculateNormals();
		kolc_m.RecalculateNormals();

		// Each child gets the same setup and is parented under this object; the back and ring
		// repeat it below.
		one.AddComponent("MeshFilter");
		MeshFilter mef= (MeshFilter) one.GetComponent("MeshFilter");
		mef.mesh= one_m;
		one.transform.parent= this.gameObject.transform;
		one.AddComponent("MeshRenderer");
		MeshRenderer mem= (MeshRenderer) one.GetComponent("MeshRenderer");
		mem.material= face_mat;
		one.AddComponent("MeshCollider");

		two.AddComponent("MeshFilter");
		MeshFilter mef1= (MeshFilter) two.GetComponent("MeshFilter");
		mef1.mesh= two_m;
		two.transform.parent= this.gameObject.transform;
		two.AddComponent("MeshRenderer");
		MeshRenderer mem1=(MeshRenderer) two.GetComponent("MeshRenderer");
		mem1.material= back_mat;
		two.AddComponent("MeshCollider");

		three.AddComponent("MeshFilter");
		MeshFilter mef2=(MeshFilter) three.GetComponent("MeshFilter");
		mef2.mesh= kolc_m;
		three.transform.parent= this.gameObject.transform;
		three.AddComponent("MeshRenderer");
		MeshRenderer mem2=(MeshRenderer) three.GetComponent("MeshRenderer");
		mem2.material= ring_mat;
		three.AddComponent("MeshCollider");
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
}
