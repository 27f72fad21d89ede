using UnityEngine;

/// <summary>
/// Destroys its object once timer seconds have run out.
/// </summary>
public class Death : MonoBehaviour {

	public float timer;

	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			DestroyObject (gameObject);
		}
	}
}
