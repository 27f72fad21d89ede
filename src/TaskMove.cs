/*
 * Each frame moves this object 0.1 up while dstYU is positive and 0.1 down while dstYD is,
 * subtracting the step from each.
 */
using UnityEngine;

public class TaskMove : MonoBehaviour {

	public float dstYU = 0.0f;
	public float dstYD = 0.0f;
	private float spdYU = 0.1f;
	private float spdYD = 0.1f;

	void Start () {
	
	}
	
	void Update () {
		if (dstYU > 0) {
			transform.Translate(0.0f, spdYU, 0.0f);
			dstYU -= spdYU;
		}
		if (dstYD > 0) {
			transform.Translate(0.0f, -spdYD,0.0f);
			dstYD -= spdYD;
		}
	}
}
