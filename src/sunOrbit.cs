/*
 * Turns this transform about its local X axis by sunSpeed degrees each frame.
 */
using UnityEngine;

public class sunOrbit : MonoBehaviour {
	
	public float sunSpeed = 1f;
	
	void Start () {
		transform.rotation = Quaternion.Euler(90f,-45,0);
	}
	
	void Update () {
		transform.Rotate(new Vector3(sunSpeed, 0, 0));
	}
}
