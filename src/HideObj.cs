using UnityEngine;

/// <summary>
/// The shield: counts timer down while it is above zero and hides the renderer when it reaches zero.
/// </summary>
public class HideObj : MonoBehaviour {

	public float timer;

	void Update () {
		if (timer > 0) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				renderer.enabled = false;
			}
		}
	}
}
