using UnityEngine;

public class GoCol : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 /// <summary>
	 /// Fires only on physics collisions, which need a collider and a rigidbody involved.
	 /// </summary>
	 void OnCollisionEnter (Collision my_collision) {
        Debug.Log("privet");
    }
}
