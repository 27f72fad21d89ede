/*
 * Logs each point of this object's PolygonCollider2D once, at start.
 */
using UnityEngine;

public class SpriteToMesh : MonoBehaviour {

	void Start () {
		PolygonCollider2D col = (PolygonCollider2D)GetComponent ("PolygonCollider2D");
		for (int i = 0; i < col.points.Length; ++i) {
			Debug.Log (col.points[i]);
		}
	}
	
	void Update () {
	
	}
}
