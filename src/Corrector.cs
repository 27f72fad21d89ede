/*
 * Shifts the object down five units, then climbs back 0.1 per frame.
 */
using UnityEngine;

public class Corrector : MonoBehaviour {
	
	float y0 = 5.0f;
	float dly = 0.1f;
	
	void Start () {
		transform.Translate (0, -y0, 0);
	}
	
	void Update () {
		if (y0 > 0) {
			transform.Translate (0, dly, 0);
			y0-=dly;
		}
	}
}
