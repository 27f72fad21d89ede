using UnityEngine;
using System.Collections;

/// <summary>
/// A signal of kind sptype: it lives life1, life2 or life3 seconds of the level table.
/// </summary>
public class game : MonoBehaviour {

	public int sptype;
	float life;

	public void Set (Hashtable level) {
		life = float.Parse (level["life" + (sptype + 1).ToString ()].ToString ());
	}

	void Update () {
		life -= Time.deltaTime;
		if (life < 0) {
			DestroyObject (gameObject);
		}
	}
}
